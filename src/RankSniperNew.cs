/*
 * Component whose Start and Update hooks have empty bodies.
 */
using UnityEngine; 
	
public class RankSniperNew : MonoBehaviour { 
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
