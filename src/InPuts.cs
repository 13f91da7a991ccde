using UnityEngine;

/// <summary>
/// Reads the keys and clicks: arrows move between lanes, up or space jumps, a click attacks with
/// the current weapon.
/// </summary>
public class InPuts : MonoBehaviour
{
	public static InPuts Instance;
	public enumInputAction CurrentInput;

	void Awake ()
	{
		Instance = this;
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			CurrentInput = enumInputAction.left;
			CharacterController.instance.UpdateMovement (CurrentInput);
		}
		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			CurrentInput = enumInputAction.rihgt;
			CharacterController.instance.UpdateMovement (CurrentInput);
		}
		if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.Space)) {
			CurrentInput = enumInputAction.jump;
			CharacterController.instance.Jump ();
		}
		if (Input.GetMouseButtonDown (0)) {
			WeaponSystem.instance.Attack (Input.mousePosition);
		}
	}
}
