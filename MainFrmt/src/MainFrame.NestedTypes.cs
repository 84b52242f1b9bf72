/*
 * Declares helper types nested in MainFrame: a small pair of integers, a Win32-style tree-view
 * item structure for native interop, and delegate signatures for passing update and tip callbacks.
 */
using AxShockwaveFlashObjects;
using Common;
using Common.Protocol;
using Decompose;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MainFrmt
{
	public partial class MainFrame : Form
	{
		private class full
		{
			public int iC;

			public int iP;
		}

		private delegate void SetTip(MessageInfo mi);

		/// <summary>
		/// Mirrors the Win32 tree-view item record; field order and Pack must match the native
		/// layout, so fields must not be reordered.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
		private struct TVITEM
		{
			public int mask;

			public IntPtr hItem;

			public int state;

			public int stateMask;

			/// <summary>
			/// With CharSet.Auto this text is marshaled as a Unicode string on current Windows;
			/// cchTextMax gives its buffer length.
			/// </summary>
			[MarshalAs(UnmanagedType.LPTStr)]
			public string lpszText;

			public int cchTextMax;

			public int iImage;

			public int iSelectedImage;

			public int cChildren;

			public IntPtr lParam;
		}

		/// <summary>
		/// These delegate types carry the argument lists that update callbacks take, so a method
		/// with a matching signature can be passed as one.
		/// </summary>
		private delegate void UpdateAnimation(int start, int end);

		private delegate void UpdateCon(int bUp, int bUp2);

		private delegate void UpdateCon1(int bUp);

		private delegate void UpdateConAutoMZ(object ob);

		private delegate void UpdateControlElse();

		private delegate void UpdateControlElse1();

		private delegate void UpdateGundong(int iStep, string str);

		private delegate void UpdateGundongStep(int iStep);

		private delegate void UpdateLineSet(List<int> Tmp, int iFX, bool bnew, bool bZ);

		private delegate void UpdateReapet(int iErro);

		private delegate void UpdateUcTool(int start, int end, int max);

		private delegate void degUpdateControl();
	}
}
