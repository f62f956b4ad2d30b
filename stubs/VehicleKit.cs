// Stand-in for the vehicle kit: the components that the game's scripts look for on vehicles, and the game control
// that takes the player out of a vehicle. Nothing drives here.
using UnityEngine;

public class VehicleControl : MonoBehaviour { }

public class DestroyGameObject : MonoBehaviour { }

public class BikeComponents : MonoBehaviour { }

public class AIVehicle : MonoBehaviour
{
	/// <summary>Set when the AI is to drive the vehicle.</summary>
	public bool move;
}

public class GameControl : MonoBehaviour
{
	public static GameControl manager;

	void Awake() { manager = this; }

	public void GetOutVehicle() { Debug.Log("The player left the vehicle"); }
}
