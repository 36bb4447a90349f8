/*
 * Asset holding one player's movement and attack keys, copied by PlayerHumanControls.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Player Controls", menuName = "LD42/New Controls")]
public class PlayerControls : ScriptableObject {

	public KeyCode up;
	public KeyCode down;
	public KeyCode left;
	public KeyCode right;
	public KeyCode attack1;

}
