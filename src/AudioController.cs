/*
 * Plays and stops the game's music and sound effects through a singleton that holds one
 * AudioSource per sound. playSound picks a source from the AudioName value and records looping
 * sources in a music list or an effect list. It calls Play only when the matching GameData setting
 * is on. The turnOn and turnOff methods later replay or stop those recorded loops when a setting
 * changes. pauseSounds and resumeSounds work as a pair over a fixed set of nine sources filled in
 * Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioController : MonoInstance<AudioController> {

	public AudioSource audioMenu;
	
	public AudioSource audioGameOver;

	public AudioSource audioButtonPress;

	public AudioSource audioMatchBack;
	public AudioSource audioTrumpet;
	public AudioSource audioBooing;
	public AudioSource audioJuke;
	public AudioSource audioDash;
	public AudioSource audioTrip;
	public AudioSource audioKick;
	public AudioSource audioTouchdown;
	public AudioSource audioNumUp;
	public AudioSource audioSkillUp;
	public AudioSource audioWhistling;
	public AudioSource audioWhistling2;
	public AudioSource audioTips;

	private bool isMusicMenuPlaying;
	private bool isMusicSceneEntrancePlaying;
	private bool isButtonPressPlaying;
	private bool isEnvironmentPlaying;
	private bool isFlickBallPlaying;
	private bool isScoreLevelPlaying;
	private bool isTargetPlaying;
	private bool isCountDownPlaying;
	
	private const int WILL_PAUSE_AUDIO_COUNT = 9;
	
	/// <summary>
	/// Slot i in both arrays refers to the same sound. Both arrays have nine slots, matching the
	/// nine assignments in initAudioList.
	/// </summary>
	public AudioSource[] willPauseAudioList = new AudioSource[WILL_PAUSE_AUDIO_COUNT];
	public bool[] isAudioPlayingList = new bool[WILL_PAUSE_AUDIO_COUNT];

	/// <summary>
	/// These lists hold the looping sources requested through playSound, split by whether the
	/// request counted as music. Entries stay until stopSound, stopAllSounds or reset removes them.
	/// </summary>
	public List<AudioSource> currentLoopAudioList_Music = new List<AudioSource>();
	public List<AudioSource> currentLoopAudioList_Effect = new List<AudioSource>();


	// Use this for initialization
	void Awake () {
		base.Awake();
		initAudioList();
	}

	public void reset() {
		currentLoopAudioList_Music.Clear();
		currentLoopAudioList_Effect.Clear();
	}

	/// <summary>
	/// The menu, game over, button, number, skill and whistling sources are left out, so
	/// pauseSounds never pauses them.
	/// </summary>
	private void initAudioList(){
		willPauseAudioList[0] = this.audioMatchBack;
		willPauseAudioList[1] = this.audioTrumpet;
		willPauseAudioList[2] = this.audioBooing;
		willPauseAudioList[3] = this.audioJuke;
		willPauseAudioList[4] = this.audioDash;
		willPauseAudioList[5] = this.audioTrip;
		willPauseAudioList[6] = this.audioKick;
		willPauseAudioList[7] = this.audioTouchdown;
		willPauseAudioList[8] = this.audioTips;
		 
		for (int i = 0; i < this.isAudioPlayingList.Length; i++) {
			this.isAudioPlayingList[i] = false;	
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void playSound(AudioName soundType){
		// Sounds guarded by isPlaying below are not restarted when asked for again while playing.
		// Unguarded ones, such as JUKE or KICK, restart from the beginning on each call.
		bool play = false;
		AudioSource audio = null;
		// Only MENU and GAMEOVER set isMusic, so those two follow GameData.isMusicOn and every
		// other sound follows isSoundEffectOn.
		bool isMusic = false;
		bool shouldPauseOther = false;
		switch (soundType) {
		case AudioName.MENU:
            if (!audioMenu.isPlaying) {
                play = true;
                audio = this.audioMenu;
				isMusic = true;
				shouldPauseOther = true;
			}
			break;
		case AudioName.GAMEOVER:
			if(!this.audioGameOver.isPlaying){
				play = true;
				audio = this.audioGameOver;
				isMusic = true;
			}
			break;
		case AudioName.MATCH_BACK:
			if (!this.audioMatchBack.isPlaying) {
				play = true;
				audio = this.audioMatchBack;
				shouldPauseOther = true;
			}
			break;
		case AudioName.BUTTON_PRESS:
			play = true;
			audio = this.audioButtonPress;
			break;
		case AudioName.TRUMPET:
			play = true;
			audio = this.audioTrumpet;
			shouldPauseOther = true;
			break;
		case AudioName.BOOING:
			play = true;
			audio = this.audioBooing;
			break;
		case AudioName.JUKE:
			play = true;
			audio = this.audioJuke;
			break;
		case AudioName.DASH:
			if (!this.audioDash.isPlaying) {
				play = true;
				audio = this.audioDash;
			}
			break;
		case AudioName.TRIP:
			if (!this.audioTrip.isPlaying) {
				play = true;
                audio = this.audioTrip;
			}
			break;
		case AudioName.KICK:
			play = true;
            audio = this.audioKick;
			break;
		case AudioName.TOUCHDOWN:
			play = true;
            audio = this.audioTouchdown;
			break;
		case AudioName.NUM_UP:
			play = true;
			audio = this.audioNumUp;
			break;
		case AudioName.SKILL_UP:
			play = true;
			audio = this.audioSkillUp;
			break;
		case AudioName.WHISTLING:
			play = true;
			audio = audioWhistling;
			break;
		case AudioName.WHISTLING_2:
			play = true;
			audio = audioWhistling2;
			stopSound(AudioName.WHISTLING);
			break;
		case AudioName.TIPS:
			if (!audioTips.isPlaying) {
				play = true;
				audio = audioTips;
			}
			break;
		}
		
		if (play && audio != null) {

			// A looping source is recorded before the setting check. So a loop requested while its
			// setting is off still lands in the list and starts when turnOnMusic or turnOnEffect
			// runs. For example, MENU with music off and a looping audioMenu is added to the music
			// list but not played.
			if (audio.loop) {
				addToLooplist(audio, isMusic);
			}

			if (isMusic) {
				if (GameData.isMusicOn) {
					audio.Play();
				}
			} else {
				if (GameData.isSoundEffectOn) {
					audio.Play();
				}
			}
		}
	}
	
	public void stopSound(AudioName soundType) {
		AudioSource sound = null;
		// Starts as true, so every case except NUM_UP removes its source from the music list.
		// NUM_UP is removed from the effect list.
		bool isMusic = true;
		// Only these four sounds are handled. Any other AudioName leaves sound null, and the call
		// does nothing.
		switch (soundType) {
		case AudioName.MENU:
			this.audioMenu.Stop();
			sound = this.audioMenu;
			break;
		case AudioName.GAMEOVER:
			this.audioGameOver.Stop();
			sound = this.audioGameOver;
			break;
		case AudioName.MATCH_BACK:
			this.audioMatchBack.Stop();
			sound = this.audioMatchBack;
			break;
		case AudioName.NUM_UP:
			this.audioNumUp.Stop();
			sound = this.audioNumUp;
			isMusic = false;
			break;
		}

		if (sound != null) {
			removeFromLoopList(sound, isMusic);
		}
	}
	
	public void stopAllSounds() {
		if (audioMenu != null) {
			audioMenu.Stop();
		}
		if (audioGameOver != null) {
			audioGameOver.Stop();
		}
		if (audioMatchBack != null) {
			audioMatchBack.Stop();
		}
		if (audioNumUp != null) {
			audioNumUp.Stop();
		}
		
		// With both lists cleared, a later turnOnMusic or turnOnEffect restarts nothing until
		// playSound records loops again.
		this.currentLoopAudioList_Effect.Clear();
		this.currentLoopAudioList_Music.Clear();
	}
	
	public void turnOffMusic() {
		// Stops each source without removing it, so the same sources are still listed for
		// turnOnMusic.
		foreach (AudioSource audio in currentLoopAudioList_Music) {
			audio.Stop();
		}
	}
	
	public void turnOnMusic() {
		foreach (AudioSource audio in currentLoopAudioList_Music) {
			audio.Play();
		}
	}

	public void turnOffEffect() {
		foreach (AudioSource audio in currentLoopAudioList_Effect) {
			audio.Stop();
		}
	}
	
	public void turnOnEffect() {
		foreach (AudioSource audio in currentLoopAudioList_Effect) {
			audio.Play();
		}
	}
	
	public void pauseSounds() {
		for (int i = 0; i < WILL_PAUSE_AUDIO_COUNT; i++) {
			this.isAudioPlayingList[i] = false;
			if (this.willPauseAudioList[i] != null) {
				// A source counts as playing if it is playing now or its position is past 0.01
				// seconds. Because pausing keeps the position, a source that is already paused
				// stays marked, so a second pauseSounds call does not lose it for resumeSounds.
				this.isAudioPlayingList[i] = (this.willPauseAudioList[i].isPlaying || this.willPauseAudioList[i].time > 0.01f);
			}
		}
		
		for (int i = 0; i < WILL_PAUSE_AUDIO_COUNT; i++) {
			if (this.isAudioPlayingList[i]) {
				this.willPauseAudioList[i].Pause();
			}
		}
	}
	
	public void resumeSounds() {
		for (int i = 0; i < WILL_PAUSE_AUDIO_COUNT; i++) {
			// Acts only on the slots flagged by the last pauseSounds. Before any pause,
			// initAudioList has left every flag false, so nothing plays.
			if (this.isAudioPlayingList[i]) {
				this.willPauseAudioList[i].Play();
			}
		}
	}

	private void addToLooplist(AudioSource audio, bool isMusic) {
		if (isMusic) {
			// The Contains check keeps each source in a list at most once, so one turnOn pass
			// calls Play on it only once.
			if (!this.currentLoopAudioList_Music.Contains(audio)) {
				this.currentLoopAudioList_Music.Add(audio);
			}
		} else {
			if (!this.currentLoopAudioList_Effect.Contains(audio)) {
				this.currentLoopAudioList_Effect.Add(audio);
			}
		}
	}

	private void removeFromLoopList(AudioSource audio, bool isMusic) {
		if (isMusic) {
			this.currentLoopAudioList_Music.Remove(audio);
		} else {
			this.currentLoopAudioList_Effect.Remove(audio);
		}
	}

}
