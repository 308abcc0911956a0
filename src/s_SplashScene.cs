/*
 * Runs a splash sequence on a full-screen GUITexture. s_SplashScene_beginPlaySplashImages reads a
 * config of image file names, one per line, and shows each in turn. It then asks "_splash" by
 * SendMessage to play the video list named in Global. s_SplashScene_beginPlaySplashVideo plays
 * each listed movie with its sound, then tells "_bubus" to start the game download. Each coroutine
 * handles one entry and starts a fresh run of itself for the next, skipping names with no file.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
[RequireComponent(typeof(AudioSource))]
public class s_SplashScene : MonoBehaviour
{
	private UnityScript.Lang.Array splashArr;

	private UnityScript.Lang.Array splashImagesArr;

	private bool _canChangeImage;

	private float imageSplashTime;

	private bool _isLoaderAnyKey;

	private bool _isAnyKeyDown;

	private WWW www;

	public s_SplashScene()
	{
	}

	public virtual void Update()
	{
		// A key press counts only while _isLoaderAnyKey is armed, which happens once an entry is
		// on screen. The coroutine then consumes _isAnyKeyDown and clears it.
		if (this._isLoaderAnyKey && Input.anyKeyDown)
		{
			this._isLoaderAnyKey = false;
			this._isAnyKeyDown = true;
		}
		// Raises _canChangeImage each time more than Global._imageSplashChangeTime seconds have
		// passed since imageSplashTime, and restarts the timer.
		if (!(Time.time - this.imageSplashTime <= Global._imageSplashChangeTime))
		{
			this._canChangeImage = true;
			this.imageSplashTime = Time.time;
		}
	}

	private IEnumerator _startOneSplashImages()
	{
		if (this.splashImagesArr.length > 0)
		{
			this._isLoaderAnyKey = false;
			string oneSplash = (string)this.splashImagesArr.Shift();
			// Strips line breaks and spaces, so names from files with CRLF endings or stray spaces
			// still match.
			oneSplash = oneSplash.Replace("\n", string.Empty);
			oneSplash = oneSplash.Replace("\r", string.Empty);
			oneSplash = oneSplash.Replace(" ", string.Empty);
			if (Persist._isExistsFile(Persist.pathForDocumentsFile(oneSplash)))
			{
				this.www = new WWW(("file:" + Persist.pathForDocumentsFile(oneSplash)));
				yield return this.www;
				Texture imageTexture = this.www.texture;
				this.guiTexture.texture = imageTexture;
				this.transform.localScale = new Vector3(1, 1, 0);
				this.transform.position = new Vector3(0.5f, 0.5f, 0);
				// pixelInset returns a Rect copy, so each edge is changed on a local and written
				// back. A zero inset with scale 1 and a centred position sizes the texture by the
				// transform alone.
				Rect inset = this.guiTexture.pixelInset;
				inset.xMin = 0;
				this.guiTexture.pixelInset = inset;
				inset = this.guiTexture.pixelInset;
				inset.xMax = 0;
				this.guiTexture.pixelInset = inset;
				inset = this.guiTexture.pixelInset;
				inset.yMin = 0;
				this.guiTexture.pixelInset = inset;
				inset = this.guiTexture.pixelInset;
				inset.yMax = 0;
				this.guiTexture.pixelInset = inset;
				yield return this.StartCoroutine_Auto(this.Fade(0, 0.5f, 1));
				// The hold timer starts here, after the fade-in, and key skips are allowed from
				// this point on.
				this._isLoaderAnyKey = true;
				this.imageSplashTime = Time.time;
				this._canChangeImage = false;
				yield return this.StartCoroutine_Auto(this.Fade(1, 0, 3));
				while (!this._canChangeImage && !this._isAnyKeyDown)
				{
					yield return null;
				}
				this._isAnyKeyDown = false;
				this.StartCoroutine_Auto(this._startOneSplashImages());
			}
			else
			{
				this.StartCoroutine_Auto(this._startOneSplashImages());
			}
		}
		else
		{
			GameObject.Find("_splash").SendMessage("s_SplashScene_beginPlaySplashVideo", Global._globalSplashScreenVideoFileName);
		}
	}

	private IEnumerator _startOneSplash()
	{
		if (this.splashArr.length > 0)
		{
			this._isLoaderAnyKey = false;
			string oneSplash = (string)this.splashArr.Shift();
			oneSplash = oneSplash.Replace("\n", string.Empty);
			oneSplash = oneSplash.Replace("\r", string.Empty);
			oneSplash = oneSplash.Replace(" ", string.Empty);
			if (Persist._isExistsFile(Persist.pathForDocumentsFile(oneSplash)))
			{
				this.www = new WWW(("file:" + Persist.pathForDocumentsFile(oneSplash)));
				MovieTexture movieTexture = this.www.movie;
				// Waits until the streamed movie is ready before showing and playing it.
				while (!(movieTexture.isReadyToPlay))
				{
					yield return null;
				}
				this.guiTexture.texture = movieTexture;
				yield return this.StartCoroutine_Auto(this.Fade(0, 0.5f, 1));
				this.transform.localScale = new Vector3(1, 1, 0);
				this.transform.position = new Vector3(0.5f, 0.5f, 0);
				Rect inset = this.guiTexture.pixelInset;
				inset.xMin = 0;
				this.guiTexture.pixelInset = inset;
				inset = this.guiTexture.pixelInset;
				inset.xMax = 0;
				this.guiTexture.pixelInset = inset;
				inset = this.guiTexture.pixelInset;
				inset.yMin = 0;
				this.guiTexture.pixelInset = inset;
				inset = this.guiTexture.pixelInset;
				inset.yMax = 0;
				this.guiTexture.pixelInset = inset;
				this.audio.clip = movieTexture.audioClip;
				movieTexture.Play();
				this.audio.Play();
				this._isLoaderAnyKey = true;
				// Stops at the end of the movie or on a key press. Pausing both the movie and its
				// sound afterwards keeps a skipped clip from playing on.
				while (movieTexture.isPlaying && !this._isAnyKeyDown)
				{
					yield return null;
				}
				movieTexture.Pause();
				this.audio.Pause();
				this._isAnyKeyDown = false;
				this.StartCoroutine_Auto(this._startOneSplash());
			}
			else
			{
				this.StartCoroutine_Auto(this._startOneSplash());
			}
		}
		else
		{
			this._endOfSplashes();
		}
	}

	public virtual IEnumerator Fade(float start, float end, float length)
	{
		// i runs from 0 toward 1 over length seconds. With a length of 3 and a 0.02 s frame, it
		// steps by about 0.0067 and takes about 150 frames.
		for (float i = 0; i < 1.0f; i += Time.deltaTime * (1 / length))
		{
			float value = Mathf.Lerp(start, end, i);
			Color color = this.guiTexture.color;
			color.a = value;
			this.guiTexture.color = color;
			yield return null;
		}
	}

	private void _endOfSplashes()
	{
		GameObject.Find("_bubus").SendMessage("s_StreamAdditiveScene_beginDownloadAndPlayGame");
	}

	public virtual void s_SplashScene_beginPlaySplashImages(string confname)
	{
		if (Persist._isExistsFile(Persist.pathForDocumentsFile(confname)))
		{
			string content = Persist.readStringFromFile(confname);
			// Splits on newline characters, so each line names one file.
			this.splashImagesArr = (UnityScript.Lang.Array)content.Split("\n"[0]);
			this.StartCoroutine_Auto(this._startOneSplashImages());
		}
		else
		{
			GameObject.Find("_splash").SendMessage("s_SplashScene_beginPlaySplashVideo", Global._globalSplashScreenVideoFileName);
		}
	}

	public virtual void s_SplashScene_beginPlaySplashVideo(string confname)
	{
		if (Persist._isExistsFile(Persist.pathForDocumentsFile(confname)))
		{
			string content = Persist.readStringFromFile(confname);
			this.splashArr = (UnityScript.Lang.Array)content.Split("\n"[0]);
			this.StartCoroutine_Auto(this._startOneSplash());
		}
		else
		{
			this._endOfSplashes();
		}
	}

	public virtual void Main()
	{
	}
}
