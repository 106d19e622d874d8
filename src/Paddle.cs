/*
 * Moves the paddle sideways by the first touch's drag each frame until Pause stops it, clamping x
 * between xMin and xMax.
 */
using UnityEngine;

public class Paddle : MonoBehaviour, IPause
{
	public float speed=7f;
	public float xMin,xMax;

	private float horizontal;
	private bool isPaused;

	public bool IsPaused
    {
        get{return isPaused;}
    }
	
	// Update is called once per frame
	void Update()
	{
		if(!isPaused)
		{
      TouchMovement();	
		} 
	}

	/// <summary>
	/// Keyboard variant that reads the Horizontal axis and clamps the same way.
	/// </summary>
	void MovePaddle()
	{
		horizontal=Input.GetAxis("Horizontal");
       	float x=horizontal*speed;
       	transform.position+=new Vector3(x,0,0)*Time.deltaTime;

       	transform.position=new Vector3(Mathf.Clamp(transform.position.x,xMin,xMax),transform.position.y,transform.position.z);
    }

    void TouchMovement()
    {
        if(Input.touchCount>0&&Input.GetTouch(0).phase==TouchPhase.Moved)
        {
            Vector2 velocity=Input.GetTouch(0).deltaPosition;
            // A 10-pixel drag with speed 7 and a 0.02 s frame moves the paddle 1.4 units.
            transform.Translate(new Vector3(velocity.x*speed,0,0)*Time.deltaTime);

            transform.position=new Vector3(Mathf.Clamp(transform.position.x,xMin,xMax),transform.position.y,transform.position.z);
        }
    }

    public void Pause()
    {
    	isPaused=true;
    }
}
