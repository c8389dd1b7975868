/*
 * Exposes a native plugin's dialogs, local notifications, activity indicator, network check, URL
 * opening and OS version query to game scripts as static methods. Each public wrapper passes its
 * arguments unchanged to one extern entry point. The wrappers hold no state and check nothing; the
 * native library does all the work. Extern functions are resolved on first call, so a build
 * without the library fails at that call rather than at startup.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AlertWin
{
        [DllImport("cczplugin")]
        private static extern void _SetCurrentActivity(AndroidJavaObject act);
        [DllImport("cczplugin")]
        private static extern void _LocalNotifCansel();
        [DllImport("cczplugin")]
        private static extern void _LocalNotif(string dtime,string message);
        [DllImport("cczplugin")]
        private static extern void _LocalNotifSet(int id,string dtime,string message);
        [DllImport("cczplugin")]
        private static extern void _LocalNotifGo();
        [DllImport("cczplugin")]
        private static extern void _AlertWin(string title,string message);
        [DllImport("cczplugin")]
        private static extern void _AlertConf(string title,string message,string obj,string mes);
        [DllImport("cczplugin")]
        private static extern void _IndicatorMake();
        [DllImport("cczplugin")]
        private static extern void _IndicatorClose();
		[DllImport("cczplugin")]
		private static extern bool _NetConnectStatus(bool notif, bool playmode);
        [DllImport("cczplugin")]
		private static extern void _URLOpen(string url);
        [DllImport("cczplugin")]
		private static extern int _GetOsVer();


        /// <summary>
        /// The id and time string go through untouched; the format of dtime is whatever the native
        /// side parses, and nothing here validates it.
        /// </summary>
        public static void localNotifSet(int id, string dtime, string message) {
            _LocalNotifSet(id, dtime, message);
        }

        public static void localNotifGo() {
            _LocalNotifGo();
        }


        public static void indicatorMake() {
            _IndicatorMake();
        }

        public static void indicatorClose() {
            _IndicatorClose();
        }

		public static void localNotifCansel() {
            _LocalNotifCansel();
		}

		public static void localNotif(string dtime,string message) {
            _LocalNotif(dtime, message);
		}

	public static void alertWin(string title,string message) {
                _AlertWin(title, message);
	}

	public static void alertConf(string title,string message,string obj,string mes) {
                _AlertConf(title, message,obj,mes);
	}

	/// <summary>
	/// notif becomes the first native flag, and the second flag is fixed false; the native result
	/// is returned unchanged.
	/// </summary>
	public static bool netConnectCheck(bool notif) {
		return _NetConnectStatus(notif,false);
	}
	/// <summary>
	/// Makes the same native call as netConnectCheck, but with both flags forced true.
	/// </summary>
	public static bool netConnectCheckPlayMode() {
		return _NetConnectStatus(true,true);
	}


	public static void urlOpen(string url) {
		_URLOpen(url);
	}

	
	public static int getOsVer() {
		return _GetOsVer();
	}
}
