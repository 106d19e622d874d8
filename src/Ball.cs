using UnityEngine;

public class Ball : MonoBehaviour, IPause//Ball.cs is the class which manages every action of the ball
{
    public int ballPower;
    public Vector3 offset;

    public AudioClip blockHitSound;
    public AudioClip paddleHitClip;

    bool ballMoved=false;

    private Rigidbody rigidbody;
    private bool isPaused;

    public bool IsPaused
    {
        get{return isPaused;}
    }

    // Use this for initialization
    void Awake()
    {
        rigidbody=GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Until fired, the ball rides with the paddle, held at the paddle position minus offset.
        if(!ballMoved)
        {
        	transform.position=GameManager.Instance._Paddle.transform.position-offset;
        }

		// Space or the end of the first touch fires the ball; ballMoved stops either from firing
		// again.
		if (Input.GetKeyDown (KeyCode.Space)&&ballMoved==false) 
		{
            FireBall(60);
            ballMoved=true;
        }
        
        if(Input.touchCount>0&&Input.GetTouch(0).phase==TouchPhase.Ended&&ballMoved==false)
        {
            FireBall(60);
            ballMoved=true;
        }
    }

    public void FireBall(float yVelocity)//fire with a random vel for x axis which make the game more dynamic and exciting.
    {
        // With int arguments Range excludes the max, so x speed is a whole number from -20 to 19.
        float xVelocity=Random.Range(-20,20);
        rigidbody.velocity=new Vector3(xVelocity,yVelocity,0);
    }

    private void OnCollisionEnter(Collision other)
    {
        // A paddle hit relaunches upward at 50 with a fresh random x, so the bounce does not
        // depend on where the paddle was struck.
        if(other.gameObject==GameManager.Instance._Paddle.gameObject)
        {
            GameManager.Instance._AudioManager.PlayClip(paddleHitClip);
            FireBall(50);
        }else if(other.gameObject.tag=="Block")
        {
        	Block block=other.gameObject.GetComponent<Block>();
        	block.TakeDamage(ballPower);
            GameManager.Instance._AudioManager.PlayClip(blockHitSound);
        }else if(other.gameObject.tag=="Bottom")
        {
            // Setting Lose raises LoseEvent, whose handler destroys this ball.
            GameManager.Instance.Lose=true;
        }
    }

    public void Pause()
    {
        isPaused=true;
        // Kinematic stops physics from moving the ball while paused.
        rigidbody.isKinematic=true;
    }
}
