using UnityEngine;




/// <summary>
/// perform client anim
/// </summary>
public class timeSet : MonoBehaviour {
    public Material mat;
    public float time;
	public float speed=1;
	public bool wrap=true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
       	// Advances by 0.1 × speed per second; with wrap on, values above 2 jump to -2.
       	time=time+Time.deltaTime*speed*0.1f; 
       	mat.SetFloat("_UnityTime",time);
		if(wrap)
		if(time>2) {time=-2;}
	}
}
