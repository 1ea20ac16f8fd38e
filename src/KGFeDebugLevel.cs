/*
 * Debug levels ordered from eAll through eFatal to eOff, with implicit values zero to six.
 */
using UnityEngine;

public enum KGFeDebugLevel
{	
	eAll ,
	eDebug,
	eInfo,
	eWarning,
	eError,
	eFatal,
	eOff
}
