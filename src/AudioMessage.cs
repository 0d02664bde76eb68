/*
 * Plays a clip loaded by name from Resources and mutes the game music while it runs. A click
 * starts or stops the clip and raises playActive; Update shows the stop sprite and text while it
 * plays, and once it has stopped, by a click or by reaching its end, restores the music, the play
 * sprite and the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioMessage : MonoBehaviour {
	public AudioSource _audioSource;
	public AudioClip clipToPlay;
	public string audioFileName;
	public AudioSource _gameMusic;
	public Sprite playSprite;
	public Sprite stopSprite;
	public Image _image;
	public Text _audioText;
	public bool playActive;

	// Use this for initialization
	void Start () {
		_audioSource = gameObject.GetComponent<AudioSource> ();
		_gameMusic = GM.gm.sm.gameMusic.GetComponent<AudioSource> ();
		_image = gameObject.GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (_audioSource.isPlaying && playActive == true) {
			_gameMusic.mute = true;
			_image.sprite = stopSprite;
			_audioText.text = Lang.Get.Stop + " " + Lang.Get.AudioMessage;
		} else if(!_audioSource.isPlaying && playActive == true){
			_gameMusic.mute = false;
			_image.sprite = playSprite;
			_audioText.text = Lang.Get.Play + " " + Lang.Get.AudioMessage;
			// Clearing the flag makes this restore run only once per playback.
			playActive = false;
		}
	}

	public void OnClickAudioMessage(){
		GM.gm.sm.PlayClickSoundOnClick ();
		_audioSource.clip = (AudioClip)Resources.Load ("Audio/"+audioFileName);

		if (_audioSource.isPlaying) {
			_audioSource.Stop ();
			return;
		} 

		if (!_audioSource.isPlaying) {
			_audioSource.Play ();
			playActive = true;
		}

	}
}
