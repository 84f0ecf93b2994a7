/*
 * One entry of the leagues strip. Init shows either the bots container or the world container, and
 * lights that container's active marker only when isActive is set.
 */
using UnityEngine;
using ME;

public class MELeaguesUIItem : MonoBehaviourExt {
	
	public GameObject botsContainer;
	public GameObject worldContainer;

	public GameObject botsActive;
	public GameObject worldActive;
	public Type type;
	
	// Sets list
	public void Init(bool isActive, Type type) {
		botsContainer.SetActive(type == Type.Bots);
		botsActive.SetActive(isActive && type == Type.Bots);
		
		worldContainer.SetActive(type == Type.World);
		worldActive.SetActive(isActive && type == Type.World);
	}
	
	public enum Type {
		Bots = 0,
		World
	}
}
