/*
 * Keeps one persistent object that holds an audio listener and two audio sources, one for looping
 * music and one for one-shot effects, and caches loaded clips by file name. Clips not yet cached
 * are fetched through WWW from the Audio folder in a coroutine that runs on the GameController
 * instance, so GameController must exist before any play call. Each source's volume is the product
 * of two values read from the game config through TCross reflection.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace FENDEZA
{
	public class AudioController : QMonoSingleton<AudioController>
	{
		Dictionary<string, AudioClip> loadedClip = new Dictionary<string, AudioClip>();
		AudioSource music;
		AudioSource effect;

		const string FirstMusic = "FirstLoad.mp3";
		const string BGM = "Music.mp3";

		void Awake()
		{
			AudioInit();
		}

		void Start()
		{

		}

		/// <summary>
		/// Returns early if an object named _AudioController already exists, so repeated calls
		/// create only one; the added DontDestroyOnLoad component keeps it across scene loads.
		/// </summary>
		public static void CreateAudioController()
		{
            if (GameObject.Find("_AudioController") != null)
			{
				return;
			}
            GameObject audioGo = new GameObject("_AudioController");
			audioGo.AddComponent<AudioController>();
			audioGo.AddComponent<DontDestroyOnLoad>();
		}

		void AudioInit()
		{
			// Assigned here because QMonoSingleton.I only returns an instance that has been set;
			// it never searches for one.
			mInstance = this;

			gameObject.AddComponent<AudioListener>();
			music = gameObject.AddComponent<AudioSource>();
			music.playOnAwake = false;
			music.loop = true;
			SetMusicVolume();

			effect = gameObject.AddComponent<AudioSource>();
			effect.playOnAwake = false;
			effect.loop = false;
			SetSoundVolume();

			UnLoadAllClips();
		}

		/// <summary>
		/// Frees each cached clip's audio data and empties the cache, so later plays fetch their
		/// files again.
		/// </summary>
		public void UnLoadAllClips()
		{
			foreach (var pair in loadedClip)
			{
				pair.Value.UnloadAudioData();
			}
			loadedClip.Clear();
		}

		public void PlayMusic(string audio,bool isLoop = true)
		{
			// The coroutine runs on GameController rather than on this component.
			GameController.I.StartCoroutine(LoadPlayMusic(audio,isLoop));
		}

		/// <summary>
		/// Stops the current music first, then uses the cached clip or loads and caches it; with
		/// isLoop false the clip plays once.
		/// </summary>
		IEnumerator LoadPlayMusic(string audio,bool isLoop)
		{
			StopMusic();
			AudioClip clip;
			if (loadedClip.ContainsKey(audio))
			{
				clip = loadedClip[audio];
			} else {
				string path = TPath.GetWWWPath("Audio/" + audio);
				WWW www = new WWW(path);
				yield return www;
				// Loaded as a 2D, streamed clip.
				clip = www.GetAudioClip(false, true);
				www.Dispose();
				loadedClip[audio] = clip;
			}

			music.clip = clip;
			music.loop = isLoop;
			music.Play();
		}

		public void StopMusic()
		{
			// Returns quietly when no instance is registered or the source has not been created
			// yet.
			if (I == null||music == null)
				return;
			if (music.isPlaying)
				music.Stop();
		}

		public void PlayEffect(string audio, Action endAction = null)
		{
			// A cached clip with no end callback plays at once without a coroutine; every other
			// case goes through LoadPlayEffect, which can wait out the clip before calling back.
			if (loadedClip.ContainsKey(audio) && endAction == null)
			{
				PlayEffectImmediate(audio);
				return;
			}

			GameController.I.StartCoroutine(LoadPlayEffect(audio, endAction));
		}

		public IEnumerator LoadPlayEffect(string audio, Action endAction = null)
		{
			// Unlike the immediate path in PlayEffect, this path stops the effect source before
			// playing.
			StopEffect();
			AudioClip clip;
			if(loadedClip.ContainsKey(audio))
			{
				clip = loadedClip[audio];
			}else{
				string path = TPath.GetWWWPath("Audio/" + audio);
				WWW www = new WWW(path);
				yield return www;
				clip = www.GetAudioClip(false, true, AudioType.MPEG);
				www.Dispose();
				loadedClip[audio] = clip;
			}

			effect.PlayOneShot(clip);

			if (endAction != null)
			{
				// Waits in scaled time, so a 0.4 s clip calls endAction about 0.4 s after playback
				// starts.
				yield return new WaitForSeconds(clip.length);
				endAction();
			}
		}

		private void PlayEffectImmediate(string audio)
		{
			AudioClip clip = loadedClip[audio];
			effect.PlayOneShot(clip);
		}

		public void StopEffect()
		{
			if (I == null || effect == null)
				return;
			if (effect.isPlaying)
				effect.Stop();
		}

		public void PlayFirstMusic()
		{
			PlayMusic(FirstMusic,false);
		}

		public void PlayBGM()
		{
			PlayMusic(BGM, true);
		}

		public void PlayClickEffect(Action endAction = null)
		{
			PlayEffect("ButtonClick.mp3",endAction);
		}

		public void SetMusicVolume()
		{
			// Config is looked up by type name through TCross, so it resolves against whichever
			// assembly GameController.mode selects; musicVolume 0.5 and musicSourceVolume 0.8 give
			// a source volume of 0.4.
			object config = TCross.GetStaticField("FENDEZA.GameProfile", "Config");
			float musicVolume = Convert.ToSingle(TCross.GetField("FENDEZA.GameConfigData", "musicVolume", config));
			float musicSourceVolume = Convert.ToSingle(TCross.GetField("FENDEZA.GameConfigData", "musicSourceVolume", config));
			music.volume = musicVolume * musicSourceVolume;
		}

		public void SetSoundVolume()
		{
			object config = TCross.GetStaticField("FENDEZA.GameProfile", "Config");
			// Same scheme as SetMusicVolume, applied to the effect source.
			float soundVolume = Convert.ToSingle(TCross.GetField("FENDEZA.GameConfigData", "soundVolume", config));
			float soundSourceVolume = Convert.ToSingle(TCross.GetField("FENDEZA.GameConfigData", "soundSourceVolume", config));
			effect.volume = soundVolume * soundSourceVolume;
		}
	}
}
