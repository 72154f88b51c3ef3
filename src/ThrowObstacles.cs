/*
 * Aims the boss weapons at the player. Each frame the pivot turns toward the player. While
 * showWarning is set, a warning cube is kept 40 ahead of the spawn point, yawed like the pivot and
 * faded toward warningAlpha. shootWeapons runs a timed warning flicker and then fires a bullet
 * along the frozen aim. dropObstacles throws a growing obstacle along a path that alternates
 * between left and right.
 */
using UnityEngine;
using System.Collections;

public class ThrowObstacles : MonoBehaviour {

	public Transform lookAtTarget; 
	public Transform[] ObstaclePrefabs;
	public Transform[] bulletPrefabs;

	[SerializeField]
	private float forceMultiplier = 50f;
	[SerializeField]
	private float turnAngleFactor = 25f;
	[SerializeField]
	private Transform spawnPoint_Pivot;
	[SerializeField]
	private Transform spawnPoint;
	private bool shootWeapon;
	private int savedTime;
	private int dir;

	[Space]
	public MeshRenderer warningCube;
	[HideInInspector]
	public bool showWarning;
	private float warningAlpha; 
	private Quaternion toRotate;
	private bool freezeRotation;

	// Use this for initialization
	void Start () {

		shootWeapon = false;
		// Random.Range with ints excludes the upper bound, so dir starts as 1 or 2.
		dir = Random.Range (1, 3);
		warningAlpha = warningCube.material.color.a;
		freezeRotation = false;
		lookAtTarget = MovementController.instance.gameObject.transform;
		
	}
	
	// Update is called once per frame
	void Update () {

		if (lookAtTarget) 
		{
			// Slerp with a fixed per-frame factor makes the pivot trail the player rather than
			// snap to it.
			toRotate = Quaternion.LookRotation (lookAtTarget.position - spawnPoint_Pivot.transform.position);
			
			spawnPoint_Pivot.rotation = Quaternion.Slerp (spawnPoint_Pivot.rotation, toRotate, 1.5f * Time.deltaTime);
		}

		if (shootWeapon) {
			shootWeapon = false;
			dropObstacles ();
		}

		if (showWarning) {

			if (!warningCube.gameObject.activeSelf) {
				warningCube.gameObject.SetActive (true);
			}
			warningCube.transform.position = new Vector3 (spawnPoint.position.x, 2f, spawnPoint.position.z + 40f);

			if (!freezeRotation) {
				warningCube.transform.rotation = Quaternion.Euler (0f, toRotate.eulerAngles.y, 0f);
			}
			// Alpha eases toward warningAlpha by 5 × deltaTime per frame, so the values set in
			// warnAndShoot fade in rather than jump.
			warningCube.material.color = Color.Lerp (warningCube.material.color, new Color (warningCube.material.color.r, warningCube.material.color.g, warningCube.material.color.b, warningAlpha), 5f * Time.deltaTime);
		} 

	
	}

	public void dropObstacles(){
		// Flipping dir on each call alternates the throw side: x goes to -5 then -10 when dir is
		// 1, and mirrors to the right when it is 2.
		if (dir == 1)
			dir = 2;
		else
			dir = 1;

		Transform obstacle = Instantiate (ObstaclePrefabs[0], spawnPoint.transform.position, Quaternion.identity);

		obstacle.parent = spawnPoint;

		if(!GameManager.instance.gameOverFlag)
			SoundManager.PlaySfx ("Boss_ball_hit");

		Vector3[] path = new Vector3[3]; 
		path [0] = spawnPoint.transform.position + new Vector3 (0f, 0f, -20f); 
		if (dir == 1) {
			path [1] = new Vector3 (-5f, obstacle.position.y, obstacle.position.z);
			path [2] = new Vector3 (-10f, 2, obstacle.position.z - 5);
		} else {
			path [1] = new Vector3 (5f, obstacle.position.y, obstacle.position.z);
			path [2] = new Vector3 (10f, 2, obstacle.position.z - 5);
		}
		// Reparenting before the tweens replaces the spawnPoint parent, so the obstacle no longer
		// follows the turning pivot. Its 0.5 s move ends well before its 2 s scale-up.
		obstacle.parent = this.transform.parent;
		iTween.ScaleTo (obstacle.gameObject, iTween.Hash ("scale", new Vector3 (2, 2, 2), "time", 2f, "easetype", iTween.EaseType.easeInCirc));
		
		iTween.MoveTo (obstacle.gameObject, iTween.Hash ("path", path, "time", 0.5f, "easetype", iTween.EaseType.easeInCirc));

	}

	public void shootWeapons(){

		StartCoroutine (warnAndShoot ());

	}

	/// <summary>
	/// Timeline from the call: the warning appears at 0.25 s, and alpha targets alternate every
	/// 0.25 s up to 0.95 at 1.75 s. At 1.75 s the cube's yaw and the firing direction are both
	/// captured. The bullet fires at 2.3 s and the cube hides at 2.55 s.
	/// </summary>
	IEnumerator warnAndShoot(){
		yield return new WaitForSeconds (0.25f);
		freezeRotation = false;
		showWarning = true;
		warningCube.transform.parent = MovementController.instance.transform.parent;

		yield return new WaitForSeconds (0.25f);
		warningAlpha = 0.25f;

		yield return new WaitForSeconds (0.25f);
		warningAlpha = 0.75f;

		yield return new WaitForSeconds (0.25f);
		warningAlpha = 0.25f;

		yield return new WaitForSeconds (0.25f);
		warningAlpha = 0.85f;

		yield return new WaitForSeconds (0.25f);
		warningAlpha = 0.25f;

		yield return new WaitForSeconds (0.25f);
		warningAlpha = 0.95f;
		freezeRotation = true;

		Vector3 forceDir = spawnPoint.TransformDirection (Vector3.forward);

		yield return new WaitForSeconds (0.05f);
		warningAlpha = 1f;

		yield return new WaitForSeconds (0.5f);

		Transform bullet = Instantiate (bulletPrefabs[0], spawnPoint.transform.position, Quaternion.identity);
		if(!GameManager.instance.gameOverFlag)
			SoundManager.PlaySfx ("boss_object_leave");
		bullet.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		// MainModule is a struct, but its setters write through to the particle system.
		ParticleSystem.MainModule startSizePart = bullet.transform.GetChild(0).GetComponent<ParticleSystem>().main;
		startSizePart.startSize = 5f;
		bullet.gameObject.AddComponent<Rigidbody> ();
		bullet.gameObject.tag = "dead";
		// A single AddForce in the default Force mode acts for one physics step, so the large
		// factor gives the bullet its launch speed.
		bullet.GetComponent<Rigidbody> ().AddForce (forceDir * 20000);

		yield return new WaitForSeconds (0.25f);

		// disable warning cube; 
		showWarning = false;
		warningAlpha = 0.50f;
		warningCube.gameObject.SetActive (false);
	}
}
