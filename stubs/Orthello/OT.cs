// Stands in for Orthello 2D (OT, OTObject, OTSprite, OTAnimatingSprite, OTAnimation): sprite state kept on the transform, clicks set by the host.
using System;
using System.Linq;
using UnityEngine;

public static class OT
{
	public static OTObject ObjectByName(string name) { return Engine.Find(name).GetComponent<OTObject>(); }

	public static OTAnimation AnimationByName(string name) { return Engine.Find(name).GetComponent<OTAnimation>(); }

	public static bool Clicked(OTObject o) { return o != null && Clicked(o.gameObject); }

	// True in the frame the host clicks the object, while it takes input (Orthello gives it a collider only then).
	public static bool Clicked(GameObject g) { return g != null && Engine.clicked == g && Engine.down[0] && Takes(g); }

	// The pointer is on the object: the host points at it, or the point lies inside the sprite's rectangle.
	public static bool Over(OTObject o)
	{
		if (o == null || !Takes(o.gameObject)) return false;
		if (Engine.over == o.gameObject) return true;
		Vector3 p = o.transform.position, s = o.transform.localScale;
		float w = Math.Abs(s.x), h = Math.Abs(s.y), x = Engine.mouse.x - Screen.width / 2, y = Engine.mouse.y - Screen.height / 2;
		float left = o.pivot == OTObject.Pivot.BottomLeft ? p.x : p.x - w / 2, bottom = o.pivot == OTObject.Pivot.BottomLeft ? p.y : p.y - h / 2;
		return x >= left && x <= left + w && y >= bottom && y <= bottom + h;
	}

	static bool Takes(GameObject g)
	{
		OTObject o = (OTObject)g.Existing(typeof(OTObject));
		return g.activeInHierarchy && (o == null || o.registerInput || o.collidable);
	}
}

public class OTObject : MonoBehaviour
{
	public enum Pivot { Center, TopLeft, Top, TopRight, Right, BottomRight, Bottom, BottomLeft, Left }
	public delegate void ObjectDelegate(OTObject owner);

	float angle;
	public bool registerInput = true, collidable;
	public Pivot pivot;

	// Read back in [0, 360), as the engine's angles are.
	public float rotation {
		get { return angle; }
		set { angle = (value % 360 + 360) % 360; }
	}

	// Orthello's position is the transform's (local when parented); size is its scale; depth is its z.
	public Vector2 position {
		get { return new Vector2(transform.local.x, transform.local.y); }
		set { transform.local = new Vector3(value.x, value.y, transform.local.z); }
	}

	public Vector2 size {
		get { return new Vector2(transform.localScale.x, transform.localScale.y); }
		set { transform.localScale = new Vector3(value.x, value.y, 1); }
	}

	public int depth {
		get { return (int)transform.local.z; }
		set { transform.local = new Vector3(transform.local.x, transform.local.y, value); }
	}
}

public class OTSprite : OTObject
{
	public Texture image;
	public float alpha = 1;
	public bool flipHorizontal;
}

public class OTAnimation : MonoBehaviour
{
	public float fps = 30;
}

public class OTAnimatingSprite : OTSprite
{
	const int Frames = 10;	// every frameset plays this many frames
	OTAnimation anim;
	// The scene gave every animating sprite its animation; one on the same object stands in for it.
	public OTAnimation animation { get { return anim ?? (anim = (OTAnimation)GetComponent(typeof(OTAnimation))); } set { anim = value; } }
	public bool looping = true, playOnStart = true;
	public int frameIndex, numberOfPlays = -1;
	public ObjectDelegate onAnimationFinish;
	int playsLeft;
	float played;
	bool playing;

	public void Play() { Begin(looping ? numberOfPlays : 1); }
	public void Play(string frameset) { Play(); }
	public void PlayOnce(string frameset) { Begin(1); }
	public void PlayLoop() { Begin(numberOfPlays); }
	public void Stop() { playing = false; }

	void Begin(int plays)
	{
		playsLeft = plays;
		played = 0;
		playing = true;
	}

	// Runs even at alpha 0; a finite play calls onAnimationFinish once its frames are through.
	void Update()
	{
		if (!playing) return;
		played += Engine.Step;
		float length = Frames / (anim == null || anim.fps <= 0 ? 30 : anim.fps);
		frameIndex = (int)(played / length * Frames) % Frames;
		if (playsLeft > 0 && played >= length * playsLeft - 0.0001f) {
			playing = false;
			if (onAnimationFinish != null) onAnimationFinish(this);
		}
	}
}
