/*
 * Static helpers that show or hide the session's AdMob banner when a session exists. Showing also
 * plays the menu sound, and the string overload plays the given sound after hiding.
 */
using UnityEngine; 

public class AdUtil {
	
	public static void ShowAd () { 
		Session session = Util.GetSession ();
		if (session != null) {
			AdMobPlugin admob = session.admob;

			admob.Show();

			session.Play("sound-menu");
		}
	}

	public static void HideAd () { 
		Session session = Util.GetSession ();
		if (session != null) {
			AdMobPlugin admob = session.admob;
			
			admob.Hide();
		}
	}

	internal static void HideAd (string sound) { 
		Session session = Util.GetSession ();
		if (session != null) {
			AdMobPlugin admob = session.admob;
			
			admob.Hide();
			
			session.Play(sound);
		}
	}
}
