/*
 * A single wave's list of enemies, created as an editor asset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Wave", menuName = "LD42/New Wave")]
public class EnemyWaves : ScriptableObject {

	public List<Enemy> enemy;

}
