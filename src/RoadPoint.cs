/*
 * A point with no next takes over the next of any RoadPoint it touches and destroys that point,
 * merging the two. Each point also destroys its own object in Start.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour {
    public RoadPoint next;
	// Use this for initialization
	void Start () {
        Destroy(this.gameObject);
     
    }
    private void LoadCar()
    {

    }
	
	// Update is called once per frame
	void Update () {
	    
	}
    void OnDrawGizmos()
    {
        
    }   
    void OnTriggerEnter(Collider other)
    {
        if (next == null&&other.GetComponent<RoadPoint>())
        {
            next = other.GetComponent<RoadPoint>().next;
          
            Destroy(other.gameObject);
           
        }
       
    }
}
