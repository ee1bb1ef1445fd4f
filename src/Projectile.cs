using UnityEngine;

public class Projectile : MonoBehaviour {

	public GameObject target;
	public Vector3 lastProjectile;
	public float power = 50;
	public float projectileSpeed = 50;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Debug.DrawLine (this.transform.position, target.transform.position, Color.red);
		Debug.DrawRay (this.transform.position, lastProjectile *10, Color.yellow);

		if(Input.GetKeyDown(KeyCode.Mouse0)){
			Debug.Log ("clicked");

			Object p = Resources.Load ("Sphere");
			Vector3 loc = this.transform.position;
			loc.y += 2;
			GameObject bullet = (GameObject)Instantiate (p, loc, Quaternion.identity);

			calculateProjectile(bullet.rigidbody);
		}
	}

	/// <summary>
	/// Launches at a fixed 10-unit apex height. The speed is vi = sqrt(2*g*10), about 14 with g =
	/// 9.81. Because gravity is negative, time, xSpeed and zSpeed come out negative.
	/// </summary>
	public void calculateProjectile (Rigidbody rigid)
	{
		Vector3 shootLocation = this.transform.position;
		Vector3 firingAt = target.transform.position;

		float gravity = Physics.gravity.y;        // gravity constant
		float constHeight = 10f;            // desired height

		// calculate x and y distance
		float deltaX = Mathf.Abs(firingAt.x - shootLocation.x); 
		float deltaZ = Mathf.Abs(firingAt.z - shootLocation.z); 

		// calculate launch angle using P2=P1+vt+1/2at^2
		float vi = Mathf.Sqrt (Mathf.Abs(2 * gravity * constHeight));
		// With a negative time, the angle below is measured from absolute values.
		float time = (vi / gravity);

		// calculate x-axis and y-axis launch speed compoments
		float xSpeed = deltaX / (2 * time);
		float zSpeed = deltaZ / (2  *time);

		// calculate force based on mass and launch speed
		float force = Mathf.Sqrt (xSpeed * xSpeed  + vi * vi + zSpeed * zSpeed);
		
		// calculate launch angle using tan(angle)=opposite/adjacent
		float angle = Mathf.Abs (Mathf.Atan( vi / (Mathf.Sqrt(xSpeed*xSpeed +zSpeed*zSpeed) )) * Mathf.Rad2Deg);
		
		// angle object relative to firing point
		Vector3 heading = (firingAt - shootLocation).normalized; // gets a normal vector in line with the player
		Vector3 perpHeading = Vector3.Cross (heading, Vector3.up); // gets a normal perpindicular to the player
		
		// rotate around the perpendensular to get an arc shot that has player on the line.
		Vector3 result = Quaternion.AngleAxis (angle, perpHeading) * heading;
		
		rigid.AddForce (result.normalized * force, ForceMode.Impulse);
	}
}
