/*
 * Shows a map zone's owner by swapping its sprite with fades. Setting owner stops any running fade
 * and starts ChangeOwner. ChangeOwner fades the current art out, stores the new owner, picks its
 * sprite and fades it in; None leaves the zone hidden. Timing uses realtimeSinceStartup, so fades
 * run even at time scale zero.
 */
using System;
using System.Collections;
using UnityEngine;
public class MapZoneOwner : MonoBehaviour
{
	public MapZoneOwner.Owner owner
	{
		get
		{
			return this._owner;
		}
		// Each set stops a fade still running and starts a new one from the owner's art fully shown.
		set
		{
			base.StopAllCoroutines();
			if (this._owner != MapZoneOwner.Owner.None)
			{
				this.zoneRenderer.color = Color.white;
			}
			base.StartCoroutine(this.ChangeOwner(value));
		}
	}

	private void Awake()
	{
		// Falls back to a renderer on the same object; without one, the component removes itself.
		if (this.zoneRenderer == null)
		{
			this.zoneRenderer = base.GetComponent<SpriteRenderer>();
		}
		if (this.zoneRenderer == null)
		{
			Debug.LogError("No zone sprite to change on gameobject " + base.gameObject.name);
			UnityEngine.Object.Destroy(this);
			return;
		}
	}

	private IEnumerator ChangeOwner(MapZoneOwner.Owner newOwner)
	{
		// Same owner: nothing to change, and the setter has already restored full colour for a
		// non-None owner.
		if (newOwner == this._owner)
		{
			yield break;
		}
		if (this._owner != MapZoneOwner.Owner.None)
		{
			float now = Time.realtimeSinceStartup;
			float end = now + MapZoneOwner.fadeTime;
			while (now < end)
			{
				now = Time.realtimeSinceStartup;
				// The factor runs from 1 to 0, so the colour goes from white to transparent over
				// fadeTime.
				this.zoneRenderer.color = Color.Lerp(MapZoneOwner.cHidden, Color.white, (end - now) / MapZoneOwner.fadeTime);
				yield return null;
			}
		}
		this._owner = newOwner;
		if (this._owner != MapZoneOwner.Owner.None)
		{
			// Player maps to index 0 and Martinez to 1, so zoneSprites needs one entry per owner
			// other than None.
			this.zoneRenderer.sprite = this.zoneSprites[this._owner - MapZoneOwner.Owner.Player];
			float now = Time.realtimeSinceStartup;
			float end = now + MapZoneOwner.fadeTime;
			while (now < end)
			{
				now = Time.realtimeSinceStartup;
				this.zoneRenderer.color = Color.Lerp(Color.white, MapZoneOwner.cHidden, (end - now) / MapZoneOwner.fadeTime);
				yield return null;
			}
		}
		yield break;
	}

	public SpriteRenderer zoneRenderer;

	[SerializeField]
	private MapZoneOwner.Owner _owner;

	public MapZoneOwner.Owner chTo;

	public Sprite[] zoneSprites;

	public static Color cHidden = new Color(1f, 1f, 1f, 0f);

	public static float fadeTime = 1f;

	public enum Owner
	{
		None,
		Player,
		Martinez
	}
}
