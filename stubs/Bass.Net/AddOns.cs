// Stand-in for the Un4seen Bass.Net add-ons the project calls. AAC/MP4, WMA, CD audio, MIDI and
// Winamp plug-ins have no decoder here: their stream creations fail as BASS does for a format it
// can't open (0), and no Winamp plug-in ever loads. Written from the callers; not Un4seen's code.
using System;

namespace Un4seen.Bass.AddOn.Aac
{
	public static partial class BassAac
	{
		public static int BASS_MP4_StreamCreateFile(string file, long offset, long length, BASSStream flags)
		{
			return 0;
		}
	}
}

namespace Un4seen.Bass.AddOn.Cd
{
	public static partial class BassCd
	{
		public static int BASS_CD_StreamCreateFile(string file, BASSStream flags)
		{
			return 0;
		}
	}
}

namespace Un4seen.Bass.AddOn.Midi
{
	public static partial class BassMidi
	{
		public static int BASS_MIDI_StreamCreateFile(string file, long offset, long length, BASSStream flags, int freq)
		{
			return 0;
		}
	}
}

namespace Un4seen.Bass.AddOn.Wma
{
	public static partial class BassWma
	{
		public static int BASS_WMA_StreamCreateFile(string file, long offset, long length, BASSStream flags)
		{
			return 0;
		}
	}
}

namespace Un4seen.Bass.AddOn.Winamp
{
	[Flags]
	public enum BASSWINAMPFindPlugin
	{
		BASS_WINAMP_FIND_INPUT = 1,
		BASS_WINAMP_FIND_RECURSIVE = 4,
	}

	public static partial class BassWinamp
	{
		/// <summary>Winamp plug-ins are Windows DLLs; none loads here (0).</summary>
		public static int BASS_WINAMP_LoadPlugin(string file)
		{
			return 0;
		}

		public static bool BASS_WINAMP_UnloadPlugin(int handle)
		{
			return false;
		}

		/// <summary>No plug-in can load, so none is listed.</summary>
		public static string[] BASS_WINAMP_FindPlugins(string pluginpath, BASSWINAMPFindPlugin flags)
		{
			return new string[0];
		}

		public static bool BASS_WINAMP_ConfigPlugin(int handle, IntPtr win)
		{
			return false;
		}

		public static int BASS_WINAMP_StreamCreate(string file, BASSStream flags)
		{
			return 0;
		}
	}
}

namespace Un4seen.Bass.AddOn.Enc
{
	public delegate void ENCODEPROC(int handle, int channel, IntPtr buffer, int length, int user);
}
