/*
 * Plays the tire trail particles at a given start speed, and stops them on request.
 */
using UnityEngine;

public class METireTrail : MonoBehaviour
{
	public ParticleSystem particle;

	public METireTrail()
	{
		return;
	}

	public void  Draw(float speed)
	{
		this.particle.startSpeed = speed;
		this.particle.Play();
		return;
	}

	public void  Stop()
	{
		this.particle.Stop();
		return;
	}

}
