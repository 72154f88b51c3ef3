/*
 * Serializable inspector data holders for effect objects, timed animation clips, hide delays and
 * objects that get physics after a delay.
 */
using UnityEngine;

[System.Serializable]
public class ParticleEffect 
{
	public GameObject particelEffect;
	public float particleDelay;
}

[System.Serializable]
public class PlayAnimation
{
	public int targetAnimNum;
	public AnimationHelper[] animation;
}

[System.Serializable]
public class AnimationHelper
{
	public float delay;
	public AnimationClip animations;
}

[System.Serializable]
public class HideObject
{
	public float hide_delay;
}

[System.Serializable]
public class ApplyPhysics
{
	public GameObject[] physicsObjects;
	public float physicsDelay;
}
