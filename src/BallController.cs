/*
 * Moves a delivered ball across the screen frame by frame, bounces it once off the ground level,
 * and reacts when it enters the stumps trigger. Start picks a vertical speed and bounce factor
 * from the GameManager's current ball number and schedules the ball's removal. Update then steps
 * the position on each unpaused frame. A stumps hit adds to the score and knocks the stumps over,
 * and BackToNormal restores them a second later using the stumps field that the trigger set.
 */
using UnityEngine;

public class BallController : MonoBehaviour {

	public static int BALL_NUMBER_1 = 1;
	public static int BALL_NUMBER_2 = 2;
	public static int BALL_NUMBER_3 = 3;
	public static int BALL_NUMBER_4 = 4;
	public static int BALL_NUMBER_5 = 5;
	public static int BOUNCER = 6;
	public static int lastBall = 7;

	private float groundY = -3.73f;
	private const int ArrayCount = 4;
	private float[] xForce;
	private float[] yForce;
	private float[] gravityScale;
	private float[] bounceScale;

	public bool hit;
	public float bounce;
	public float gravity;
	public float xSpeed;
	public float ySpeed;
	public string str;
	private GameObject stumps;
	private bool b_isBallHit;

	public PhysicsMaterial2D bounceMaterial;

	// Use this for initialization
	void Start () {

        SetBallVariable();
       

	
		// The ball object is removed 4 seconds after it starts, whether or not it hit anything.
		Destroy (gameObject,4);
	}

    void SetBallVariable()
   {
        float posX = 11;
        float posY = -1.6f;
		
		xSpeed = -.2f;

		// A ball number outside 1 to 5 keeps the inspector values of ySpeed and bounce.
		if( GameManager._obj.BALL_NUMBER == BALL_NUMBER_1 )
		{
			ySpeed = -.033f;
			bounce = -.88f;
		}
		else if( GameManager._obj.BALL_NUMBER == BALL_NUMBER_2 )
		{
			ySpeed = -.04f;
			bounce = -.82f;
		}
		else if( GameManager._obj.BALL_NUMBER == BALL_NUMBER_3 )
		{
			ySpeed = -.042f;
			bounce = -.65f;
		}
		else if( GameManager._obj.BALL_NUMBER == BALL_NUMBER_4 )
		{
			ySpeed = -.035f;
			bounce = -.93f;
		}
		else if( GameManager._obj.BALL_NUMBER == BALL_NUMBER_5 )
		{
			
			ySpeed = -.043f;
			bounce = -.63f;
		}
        transform.position = new Vector3(posX, posY, 0);
    }

    void UpdatePosition()
    {
        
    }


	// Update is called once per frame
    void Update()
    {

        if (GameManager._obj.b_isGamePaused)
        {
            return;
        }
        if (!hit)
        {
            if (transform.position.y < groundY && !b_isBallHit)
            {
                Debug.Log("ball reversed time  :\t" + transform.position.x);
                b_isBallHit = true;
                // bounce is negative, so multiplying flips the direction: ball 1 goes from -0.033
                // to 0.02904 per frame, now upward. b_isBallHit limits this to one bounce.
                ySpeed = ySpeed * bounce;
            }
            // Speeds are applied per frame and are not scaled by frame time.
            transform.position = new Vector3(transform.position.x + xSpeed, transform.position.y + ySpeed, 0);
        }
    }

	void OnCollisionEnter2D( Collision2D _col )
	{

	}

	void OnTriggerEnter2D( Collider2D _col )
	{
		if( _col.transform.name == "Stumps" )
		{
			PlayerController._obj.UpdateScore(0,1);
			
			// Turning off the ball's collider stops a second trigger from scoring the same
			// delivery again.
			GetComponent<Collider2D>().enabled = false;

			stumps = _col.gameObject;

			stumps.GetComponent<Animator>().SetBool("normal", false );

			stumps.GetComponent<Animator>().SetBool("bowled", true );

			stumps.GetComponent<Collider2D>().enabled = false;
			SoundManagaer._obj.PlayBowledSound();

			Invoke( "BackToNormal", 1 );
		}
    }

	void BackToNormal()
	{
		stumps.GetComponent<Collider2D>().enabled = true;
		stumps.GetComponent<Animator>().SetBool("bowled", false );
		stumps.GetComponent<Animator>().SetBool("normal", true );
	}
}
