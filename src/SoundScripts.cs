/*
 * Persistent sound player. The first instance keeps its AudioSource across scene loads and exposes
 * itself as Sound; later copies destroy themselves. Every Play method plays a one-shot clip on
 * that shared source only when sound effects are on. Volume cycles through fixed steps and is
 * saved to PlayerPrefs under "SoundVolume".
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundScripts : MonoBehaviour {
    public static SoundScripts Sound;
    private static AudioSource _source;
    private bool _onSound;
    public bool OnSound;
    public AudioClip DestroyBlock;
    public List<AudioClip> lstDig = new List<AudioClip>();
    public List<AudioClip> lstSkill = new List<AudioClip>();
    public List<AudioClip> lstMemberDig = new List<AudioClip>();
    public AudioClip AuChange, AuReturn, AuGetCoin, AuLvUpOk, AuLvUpNotOk, AuShowResulDev, AuDev;
    private int id = 100, lastMemberDig = 100;
    /// <summary>
    /// Volume steps in cycling order: full, half, quarter and mute.
    /// </summary>
    private float[] _volume = { 1f, 0.5f, 0.25f, 0f };
    private static bool IsCreate = false;

    void Start() {

        // IsCreate is static, so it outlives scene loads and marks any later instance as a
        // duplicate.
        if (IsCreate) {
            Destroy(gameObject);
        } else {
            _source = gameObject.GetComponent<AudioSource>();
            OnSound = true;
            _onSound = true;
            Sound = this;
            DontDestroyOnLoad(gameObject);
            IsCreate = true;

            if (PlayerPrefs.HasKey("SoundVolume")) {
                _source.volume = PlayerPrefs.GetFloat("SoundVolume");
            } else {
                // The default of 0.5 is one of the steps, so ChangeVolume can find it.
                _source.volume = 0.5f;
            }
        }
    }

    /// <summary>
    /// Finds the current volume among the steps and moves to the next, wrapping from mute back to
    /// full: 0.25 becomes 0, and 0 becomes 1. The new volume is saved and returned. If the volume
    /// matches no step exactly, nothing changes and 0 is returned.
    /// </summary>
    public float ChangeVolume() {
        for (int i = 0; i < _volume.Length; i++) {
            if (_source.volume == _volume[i]) {
                i++;
                if (i >= _volume.Length) {
                    i = 0;
                }
                _source.volume = _volume[i];
                PlayerPrefs.SetFloat("SoundVolume", _volume[i]);
                return _volume[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// Keeps the public flag in step with the private one that the Play methods check.
    /// </summary>
    public void OnSoundEf(bool value) {
        _onSound = value;
        OnSound = _onSound;
    }

    public void PlayDestroyBlock() {
        if (_onSound) {
            _source.PlayOneShot(DestroyBlock);
        }
    }
    public void PlayDig() {
        if (_onSound) {
            _source.PlayOneShot(lstDig[0]);
        }
    }
    public void PlaySkill(int skill) {
        if (_onSound) {
            _source.PlayOneShot(lstSkill[skill]);
        }
    }
    public void PlayChange() {
        if (_onSound) {
            _source.PlayOneShot(AuChange);
        }
    }
    public void PlayReturn() {
        if (_onSound) {
            _source.PlayOneShot(AuReturn);
        }

    }

    public void PlayMemberDig() {
        if (_onSound) {
            int i;
            do {
                // Redraws while the pick repeats the last clip, so the same clip never plays twice
                // running when there are two or more. lastMemberDig starts at 100, so the first
                // draw is always accepted.
                i = Random.Range(0, lstMemberDig.Count);
            } while (i == lastMemberDig && lstMemberDig.Count > 1);
            lastMemberDig = i;
            _source.PlayOneShot(lstMemberDig[i]);
        }
    }

    public void PlayGetCoin() {
        if (_onSound) {
            _source.PlayOneShot(AuGetCoin);
        }
    }

    public void PlayLvUpOk() {
        if (_onSound) {
            _source.PlayOneShot(AuLvUpOk);
        }
    }

    public void PlayLvUpNotOk() {
        if (_onSound) {
            _source.PlayOneShot(AuLvUpNotOk);
        }
    }

    public void PlayShowResultDev() {
        if (_onSound) {
            _source.PlayOneShot(AuShowResulDev);
        }
    }

    public void PlaySoundDev() {
        if (_onSound) {
            _source.PlayOneShot(AuDev);
        }
    }
}
