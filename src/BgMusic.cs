/*
 * Plays background music and survives scene loads. The first instance becomes the static Sound,
 * and any later one destroys itself in Start. Volume is restored from "BgVolume", or 0.5 when
 * unset, and the clip switches between a default track and a skill track.
 */
using UnityEngine;

public class BgMusic : MonoBehaviour
{
	public static BgMusic Sound;
	private static AudioSource _source;
	private bool _onSound;
	public bool OnSound = false;
	public AudioClip AuUseSkill;
	public AudioClip AuDefault;
	private float[] _volume = new float[] { 1f, 0.5f, 0.25f, 0 };

	private static bool IsCreate = false;

	private void Start()
	{
		if (IsCreate)
		{
			Destroy(gameObject);
		}
		else
		{
			_source = gameObject.GetComponent<AudioSource>();
			OnSound = true;
			_onSound = true;
			Sound = this;
			DontDestroyOnLoad(gameObject);
			IsCreate = true;
			if (PlayerPrefs.HasKey("BgVolume"))
			{
				_source.volume = PlayerPrefs.GetFloat("BgVolume");
			}
			else
			{
				_source.volume = 0.5f;
			}
			if (_source.volume > 0)
			{
				_source.Play();
			}
		}
	}

	public void UseSkill(bool b)
	{
		if (b)
		{
			// Only a changed clip is reassigned and restarted, so repeated calls don't restart the
			// track.
			if (_source.clip != AuUseSkill)
			{
				_source.clip = AuUseSkill;
				_source.Play();
			}
		}
		else
		{
			if (_source.clip != AuDefault)
			{
				_source.clip = AuDefault;
				_source.Play();
			}
		}
	}

	public void OffMusicBg(bool off)
	{
		if (off)
		{
			_source.Pause();
		}
		else
		{
			_source.Play();
		}
	}

	/// <summary>
	/// Cycles the volume 1, 0.5, 0.25, 0 and back to 1, then saves and returns the new level. A
	/// volume that matches no step is left as it is, and 0 is returned.
	/// </summary>
	public float ChangeVolume()
	{
		for (int i = 0; i < _volume.Length; i++)
		{
			if (_source.volume == _volume[i])
			{
				i++;
				if (i >= _volume.Length)
				{
					i = 0;
				}
				_source.volume = _volume[i];
				if (!_source.isPlaying)
				{
					_source.Play();
				}
				PlayerPrefs.SetFloat("BgVolume", _volume[i]);
				return _volume[i];
			}
		}
		return 0;
	}
}
