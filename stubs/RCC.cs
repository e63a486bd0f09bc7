// Stand-in for the car-physics package's RCC classes, which can't be had here: plain fields that the
// scripts and the example host set and read. No physics, camera movement or input.
using UnityEngine;

public class RCC_Camera : MonoBehaviour {
	public Transform playerCar;
	public float distance, height;
}

public class RCC_CarControllerV3 : MonoBehaviour {
	public float speed;
}

public class RCC_Settings {
	public enum ControllerType { Keyboard, Mobile }

	public static readonly RCC_Settings instance = new RCC_Settings ();
	public ControllerType controllerType;
	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}
