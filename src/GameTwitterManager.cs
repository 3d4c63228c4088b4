using UnityEngine;
using System.IO;


/// <summary>
/// Singleton component; Start initialises TwitterCombo with the inspector keys, so ConsumerKey and
/// ConsumerSecret must be set before the scene starts.
/// </summary>
public class GameTwitterManager : ALRORIOSingleton<GameTwitterManager>
{
	public static string screenshotFilename = "twitter.png";

	public string ConsumerKey;
	public string ConsumerSecret;
	public bool PostImage;

	[Header("Twitter (Web)")]
	public string WebLink;

	public string postText = "Check out this fancy game http://fancygame.example!";

	public void Post()
	{
		Post(postText, false);
	}

	void Start()
	{
		TwitterCombo.init(ConsumerKey, ConsumerSecret);
	}

	void completionHandler( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Prime31.Utils.logObject( result );
		}
	}

	public void Post (string text, bool image)
	{
		if( !TwitterCombo.isLoggedIn() )
		{
			TwitterCombo.showLoginDialog();
			// When signed out, nothing is posted; the caller must call Post again after login
			// completes.
			return;
		}

		if( this.PostImage && image)
		{
			var path1 = Application.persistentDataPath + "/"+screenshotFilename;
			// An earlier capture's file is removed first, so that it is never posted in place of this one.
			File.Delete(path1);
			Application.CaptureScreenshot(screenshotFilename);

			// The capture may not be on disk yet, so a missing file falls back to a text-only
			// post.
			if ( File.Exists(path1))
			{
				TwitterCombo.postStatusUpdate( text, path1 );
			}
			else
			{
				TwitterCombo.postStatusUpdate( text );
			}
		}
		else
		{
			// reuse the same twitter method from the documentation
			TwitterCombo.postStatusUpdate( text);
		}
	}
}
