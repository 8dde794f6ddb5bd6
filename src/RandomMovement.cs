using UnityEngine;
using System.Collections;

public class RandomMovement : MonoBehaviour 
{
	public GameObject source;							// the path to follow
	public int nextPointIndex;										// mark how many points we created

	public float time = 3f;						// the duration to switch from one point to another
	public float delay = 1f;						// wait before we move to next point
	public bool isFirstTime = true;

	public iTween.EaseType EaseType= iTween.EaseType.linear;
	public bool startFromFirstPoint = true;
	public bool started = true;

	public bool loop;
	
	public bool useSourceAsPath;							// whether to use the source gameobject's child as the transform path
	public bool rotateWithPath;								// whether to rotate the gameobject along the transform path
	public float rotationOffset;
	private bool isOnPath;									// whether this gameObject is navigating throught the spcified transform path
	private float currentPathPercentage;					// current transform path percentage of this gameObject
	private Transform[] path;								// array of transforms (points) of the path
	private int pathSize;									// array size of the path

	private tk2dSpriteAnimator anim;
	public float rotationTolerance = 180f;
	public EnemyCopterScript copter;
	private float lastAngle;
	
	// Use this for initialization
	void Start () 
	{
		if(startFromFirstPoint)		//BY DEFAULT AND IN TEH NEW IMPLEMENRTATION, THIS WILL ALWAYS BE TRUE
		{
			anim = GetComponent<tk2dSpriteAnimator>();
			if(anim != null)
			{
				anim.Play("walkAnim");
			}
			
			nextPointIndex++;		//start from the next child
		}
		Move();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isOnPath)
		{
			if(currentPathPercentage <= 1f)
			{
	            currentPathPercentage +=1f/time * Time.deltaTime;
	            iTween.PutOnPath(gameObject,path,currentPathPercentage);
				if(rotateWithPath)
				{
				}
	            
				// NEW CODE: adding to rotate the prefab in the ground movement ---------------------------------------
				if(currentPathPercentage <= 0.5)      	// first half of the path: right to left 
					transform.localScale = new Vector3(-1f,1f,1f);	              
				else if(currentPathPercentage <= 1f && currentPathPercentage >= 0.5)   // sencond half of the path: left to right
					transform.localScale = new Vector3(1f,1f,1f); 
			}
			else
			{
				if(loop)
				{
					currentPathPercentage = 0;
				}
				else
				{
					isOnPath = false;
					currentPathPercentage = 0;
					SendMessage("AnimationEnded");			//send message to who ever is running this animation/movement class 
				}			
			}
		}
	}
	
	void calculateStartingRotation()
	{
	}
	
	public void Move()
	{
		StartCoroutine(MoveToNextPoint());
	}
	
	IEnumerator MoveToNextPoint()
	{
		if(useSourceAsPath)
		{
			if(loop)		//looparound so extra point of the starting point is added
			{
				pathSize = source.transform.childCount + 1; 
				path = new Transform[pathSize];		// add 1 for looping around
			}
			else
			{
				pathSize = source.transform.childCount;
				path = new Transform[pathSize];
			}
			
			for(int i = 0; i < source.transform.childCount; i++)	
			{
				path[i] = source.transform.GetChild(i);
			}
			
			// //another item in the ath gets added if the paths are looping
			if(loop)
			{
				path[source.transform.childCount] = source.transform.GetChild(0); 
			}
			
			calculateStartingRotation();
			
			isOnPath = true;
		}
		else
		{
			if(nextPointIndex < source.transform.childCount)          		// the child count variable MIGHT VARY so need to not just - 1
			{  
				// Iteratively move it from one point to the next  
				// sets a delay before he starts to move to the next point in a second
				if(nextPointIndex != 0)
				{
		       		yield return new WaitForSeconds(delay);
				}else
				{
		       		yield return new WaitForFixedUpdate();
				}
				
		        // say moveTo means local, knws how to account for the local parent (top score object)
		        Hashtable hash = new Hashtable();   
		        hash.Add("position", source.transform.GetChild(nextPointIndex).position); 
		        hash.Add("time", time);
		        
		        hash.Add("easetype", EaseType);
		        
		        hash.Add("oncomplete", "Move"); // this ensures he comes back here after each path iteration 
		        
				hash.Add("islocal", true);
		        iTween.MoveTo(this.gameObject, hash);   
		        
		        nextPointIndex++;   
			}
			else
			{
				if(loop)	//YES
				{
					yield return new WaitForSeconds(delay);         
					nextPointIndex = 0;													// BACK TO THE FIRST CHILD
					Move();													//THIS IS THE LOOPING CODE
				}
				else
				{
					if(copter!=null)
					{
						copter.OnStartingFire();
					}
				}
			}
		}
	}
}
