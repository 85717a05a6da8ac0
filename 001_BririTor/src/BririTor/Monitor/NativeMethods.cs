/*
 * Platform-invoke wrappers for two native calls: a debugger check in kernel32 and a strong-name
 * signature check in mscoree, exposed as static methods.
 */
using System;
using System.Runtime.InteropServices;

namespace BririTor.Monitor
{
	public sealed class NativeMethods
	{
		[DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet=CharSet.Unicode)]
		private extern static bool StrongNameSignatureVerificationEx(String filePath, Byte forceVerification, ref Byte verified);
		[DllImport("kernel32.dll", EntryPoint = "IsDebuggerPresent", CharSet = CharSet.Unicode)]
		private extern static Int32 IsDebuggerPresent();

		private NativeMethods()
		{ }

		public static Boolean IsDebuggerAttached()
		{
			// The Win32 BOOL result is nonzero when a user-mode debugger is attached to this
			// process, and the comparison with 1 turns it into a bool.
			return (IsDebuggerPresent() == 1);
		}

		public static Boolean VerifyStrongNameSignature(String filePath, Byte forceVerification, ref Byte verified)
		{
			return StrongNameSignatureVerificationEx(filePath, forceVerification, ref verified);
		}
	}
}
