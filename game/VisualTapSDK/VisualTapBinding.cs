/*
 * Exposes an init call and four status queries for iOS and Android. The iOS class forwards each
 * call to native functions linked into the app, but only on an iPhone player; elsewhere init does
 * nothing and every query returns false. The Android class reads integer flags from PlayerPrefs
 * instead, treating only 1 as true, and its init is empty.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace VisualTapSDK {
    #region IOS

    public class VisualTapBindingIOS {

        /// <summary>
        /// "__Internal" binds to functions statically linked into the iOS build rather than to a
        /// separate library.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void _VisualTapInit(string productId);

        [DllImport("__Internal")]
        private static extern bool _urlFound();

        [DllImport("__Internal")]
        private static extern bool _isLogging();

        [DllImport("__Internal")]
        private static extern bool _isLogged();

        [DllImport("__Internal")]
        private static extern bool _isInstalled();

        public static void VisualTapInit(string productID) {
            // The platform check keeps the editor and other players from calling an extern whose
            // symbol isn't present there.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                _VisualTapInit(productID);
        }
        public static bool urlFound() {
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return _urlFound ();
			} else
				return false;
		}

		public static bool isLogging() {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return _isLogging ();
			} else
				return false;
		}

		public static bool isLogged() {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return _isLogged ();
			} else
				return false;
		}

		public static bool isInstalled() {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return _isInstalled ();
			} else
				return false;
		}

	}

	public class VisualTapBindingANDROID {
		public static void VisualTapInit(string productID) {
		}


		public static bool urlFound() {
			// A missing key yields the default 0, so this reads false until something stores 1
			// under the key.
			return PlayerPrefs.GetInt ("WELNEVO_urlfound", 0) == 1;
		}

		public static bool isLogging() {
			return PlayerPrefs.GetInt ("WELNEVO_logging", 0) == 1;
		}

		public static bool isLogged() {
			return PlayerPrefs.GetInt ("WELNEVO_logged", 0) == 1;
		}

		public static bool isInstalled() {
			return PlayerPrefs.GetInt ("WELNEVO_isInstalled", 0) == 1;
		}

	}

#endregion
}
