/*
 * Saves the name of each object tagged CheckPoint that this collider enters to a comma-separated
 * PlayerPrefs list, adding each name once, and shows a completion message.
 */
using UnityEngine;
using System.Collections;
public class Set_Check_Point : MonoBehaviour {

	public GUIText guitext;
	string key = "Check_Point";
	
	void OnTriggerEnter(Collider other)
	{
		
		Debug.Log("Velberel: ");
		if (other.gameObject.tag == "CheckPoint") {
				
			
			
			string checkPoints = PlayerPrefs.GetString(key);
			string[] parts = checkPoints.Split(',');
			ArrayList savedArray = new ArrayList(parts);
			
			// An empty stored value takes the name alone, so no leading comma is written.
			if (checkPoints == string.Empty || checkPoints == null ) 	{
			
				checkPoints = other.gameObject.name;
				
			}
			else if (savedArray.Contains(other.gameObject.name ) == false) {
				// For example, "A,B" plus C becomes "A,B,C".
				checkPoints = checkPoints + "," + other.gameObject.name;
			}
			
			PlayerPrefs.SetString(key, checkPoints);
			guitext.text = other.gameObject.name + " Completed";
		}
	}
}
