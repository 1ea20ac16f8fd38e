using UnityEngine;

namespace Assets.Source.Utility {
	/// <summary>
	/// Static helper for colour-marked console logs.
	/// </summary>
	public static class CustomDebug {

		/// <summary>
		/// Customs the log.
		/// </summary>
		/// <param name="_class">Class.</param>
		/// <param name="_methodName">Method name.</param>
		/// <param name="_objectToDebug">Object to debug.</param>
		public static void customLog(object _class, string _methodName, object _objectToDebug) {
			// The color and b tags are Unity rich text and show styled only in the Console.
			Debug.Log("<color=brown>" + _class + "</color> :: <color=orange>" + _methodName + "</color> :: <color=yellow><b>" + _objectToDebug + "</b></color>");
		}
	}
}
