// Stand-in for the sprite library's PackedSprite (a camera-facing sprite cut from a sheet, with named
// frame animations) and its UVAnimation. Nothing is drawn and the sheets' art isn't held, so an
// animation the sprite lacks is a blank one with no frames; a playing animation runs for its length,
// driven by Update and Time.deltaTime (StepAnim moves it on further).
using System.Collections.Generic;
using UnityEngine;

public class UVAnimation
{
	public string name = "";
	// Frames and frames per second.
	public int frameCount;
	public float framerate = 30f;

	// Seconds that one run of the animation takes.
	public float GetLength()
	{
		return frameCount / framerate;
	}
}

public class PackedSprite : MonoBehaviour
{
	readonly List<UVAnimation> animations = new List<UVAnimation>();
	UVAnimation mPlaying;
	float mTime;

	public Color Color = Color.white;
	public float width;

	public UVAnimation GetAnim(string name)
	{
		foreach (UVAnimation anim in animations)
			if (anim.name == name)
				return anim;
		UVAnimation blank = new UVAnimation();
		blank.name = name;
		animations.Add(blank);
		return blank;
	}

	public void PlayAnim(int index)
	{
		if (index < animations.Count)
			PlayAnim(animations[index].name);
	}

	public void PlayAnim(string name)
	{
		mPlaying = GetAnim(name);
		mTime = 0f;
	}

	public bool IsAnimating()
	{
		return mPlaying != null && mTime < mPlaying.GetLength();
	}

	public void StepAnim(float time)
	{
		if (mPlaying != null)
			mTime += time;
	}

	// Builds the sprite's mesh from its width; nothing is drawn here.
	public void CalcSize()
	{
	}

	void Update()
	{
		StepAnim(Time.deltaTime);
	}
}
