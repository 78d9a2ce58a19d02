// Stand-in for Un4seen Bass.Net: Un4seen.Bass.AddOn.Tags as the project calls it. The channel
// info comes from the stream; Ogg Vorbis comments are read through NVorbis, MP3 tags (ID3v2 text
// and pictures, else ID3v1) here. Written from the callers; not Un4seen's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace Un4seen.Bass.AddOn.Tags
{
	public partial class TAG_INFO
	{
		public string filename = "";
		public string title = "";
		public string artist = "";
		public string album = "";
		public string year = "";
		public string comment = "";
		public BASS_CHANNELINFO channelinfo = new BASS_CHANNELINFO();
		internal readonly List<Image> Pictures = new List<Image>();

		public TAG_INFO(string FileName)
		{
			filename = FileName;
		}

		public int PictureCount
		{
			get { return Pictures.Count; }
		}

		/// <summary>The picture at index, or null.</summary>
		public Image PictureGetImage(int index)
		{
			return index >= 0 && index < Pictures.Count ? Pictures[index] : null;
		}
	}

	public static partial class BassTags
	{
		/// <summary>Fills tags with the stream's channel info and the file's tags; false for an invalid stream.</summary>
		public static bool BASS_TAG_GetFromFile(int stream, TAG_INFO tags)
		{
			Channel c = Channel.Get(stream);
			if (c == null || tags == null)
				return false;
			tags.channelinfo = c.Info();
			c.ReadTags(tags);
			return true;
		}
	}
}

namespace Un4seen.Bass.AddOn.Tags
{
	/// <summary>Reads the ID3 tags of an MP3 file into a TAG_INFO.</summary>
	internal static partial class Id3
	{
		public static void Read(string file, TAG_INFO tags)
		{
			using (FileStream fs = File.OpenRead(file))
			{
				byte[] head = new byte[10];
				if (fs.Read(head, 0, 10) == 10 && Encoding.ASCII.GetString(head, 0, 3) == "ID3")
				{
					byte[] tag = new byte[10 + SyncSafe(head, 6)];
					Array.Copy(head, tag, 10);
					fs.Read(tag, 10, tag.Length - 10);
					ReadV2(tag, tags);
				}
				else if (fs.Length >= 128)
				{
					byte[] tag = new byte[128];
					fs.Seek(-128, SeekOrigin.End);
					fs.Read(tag, 0, 128);
					if (Encoding.ASCII.GetString(tag, 0, 3) == "TAG")
					{
						tags.title = V1Text(tag, 3, 30);
						tags.artist = V1Text(tag, 33, 30);
						tags.album = V1Text(tag, 63, 30);
						tags.year = V1Text(tag, 93, 4);
						tags.comment = V1Text(tag, 97, 28);
					}
				}
			}
		}

		private static string V1Text(byte[] data, int start, int length)
		{
			return Encoding.Default.GetString(data, start, length).TrimEnd('\0', ' ');
		}

		/// <summary>The whole ID3v2.2 to 2.4 tag, header first: title, artist, album, year, comment and attached pictures.</summary>
		private static void ReadV2(byte[] data, TAG_INFO tags)
		{
			int version = data[3];
			int end = data.Length;
			int pos = 10;
			if ((data[5] & 0x40) != 0 && version >= 3)
				pos += version == 3 ? 4 + BigEndian(data, 10, 4) : SyncSafe(data, 10);
			int idLength = version == 2 ? 3 : 4;
			int headerLength = version == 2 ? 6 : 10;
			while (pos + headerLength <= end && data[pos] != 0)
			{
				string id = Encoding.ASCII.GetString(data, pos, idLength);
				int size = version == 2 ? BigEndian(data, pos + 3, 3) : version == 3 ? BigEndian(data, pos + 4, 4) : SyncSafe(data, pos + 4);
				int start = pos + headerLength;
				pos = start + size;
				if (size <= 1 || pos > end)
					break;
				Encoding enc = TextEncoding(data[start]);
				switch (id)
				{
					case "TIT2": case "TT2": tags.title = Text(enc, data, start + 1, size - 1); break;
					case "TPE1": case "TP1": tags.artist = Text(enc, data, start + 1, size - 1); break;
					case "TALB": case "TAL": tags.album = Text(enc, data, start + 1, size - 1); break;
					case "TYER": case "TYE": case "TDRC": tags.year = Text(enc, data, start + 1, size - 1); break;
					case "COMM": case "COM":
						int text = SkipString(enc, data, start + 4, pos);
						tags.comment = Text(enc, data, text, pos - text);
						break;
					case "APIC": case "PIC":
						int picture = id == "PIC" ? start + 5 : SkipString(Encoding.ASCII, data, start + 1, pos) + 1;
						picture = SkipString(enc, data, picture, pos);
						try
						{
							tags.Pictures.Add(Image.FromStream(new MemoryStream(data, picture, pos - picture)));
						}
						catch (ArgumentException)
						{
						}
						break;
				}
			}
		}

		private static Encoding TextEncoding(byte code)
		{
			switch (code)
			{
				case 1: return Encoding.Unicode;
				case 2: return Encoding.BigEndianUnicode;
				case 3: return Encoding.UTF8;
				default: return Encoding.GetEncoding(28591);
			}
		}

		/// <summary>Text up to its terminator; a UTF-16 byte-order mark picks the byte order.</summary>
		private static string Text(Encoding enc, byte[] data, int start, int length)
		{
			if (enc == Encoding.Unicode && length >= 2 && data[start] == 0xFE && data[start + 1] == 0xFF)
				enc = Encoding.BigEndianUnicode;
			string s = enc.GetString(data, start, Math.Max(0, length));
			int zero = s.IndexOf('\0');
			return (zero >= 0 ? s.Substring(0, zero) : s).TrimStart('\uFEFF');
		}

		/// <summary>Position after a terminated string.</summary>
		private static int SkipString(Encoding enc, byte[] data, int pos, int end)
		{
			bool wide = enc == Encoding.Unicode || enc == Encoding.BigEndianUnicode;
			while (pos < end && (data[pos] != 0 || (wide && pos + 1 < end && data[pos + 1] != 0)))
				pos += wide ? 2 : 1;
			return Math.Min(end, pos + (wide ? 2 : 1));
		}

		private static int SyncSafe(byte[] data, int pos)
		{
			return (data[pos] & 0x7F) << 21 | (data[pos + 1] & 0x7F) << 14 | (data[pos + 2] & 0x7F) << 7 | (data[pos + 3] & 0x7F);
		}

		private static int BigEndian(byte[] data, int pos, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++)
				value = value << 8 | data[pos + i];
			return value;
		}
	}
}
