// Stands in for the UniAndroidPermission plug-in: requests are recorded; a permission is granted only if the host grants it.
using System;
using System.Collections.Generic;

public enum AndroidPermission { READ_PHONE_STATE }

public class UniAndroidPermission
{
	// Host/test: the permissions the device has granted (none by default).
	public static readonly HashSet<AndroidPermission> Granted = new HashSet<AndroidPermission>();

	// Every permission requested.
	public static readonly List<AndroidPermission> Requested = new List<AndroidPermission>();

	public static bool IsPermitted(AndroidPermission permission) { return Granted.Contains(permission); }

	public static void RequestPremission(AndroidPermission permission, Action onAllow = null, Action onDeny = null)
	{
		Requested.Add(permission);
		Action answer = IsPermitted(permission) ? onAllow : onDeny;
		if (answer != null) answer();
	}
}
