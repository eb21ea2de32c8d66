/*
 * Parses the version XML into three lists, held by a lazily created singleton: text entries,
 * per-channel version limits and channel-to-server mappings. LoadFromLocal reads the file from the
 * config folder and passes its bytes to LoadFromBytes, which clears the old data before parsing.
 * The lookup methods then scan the lists in order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using XMLParser;

namespace GameUpdate
{
	public class VersionConfig
	{
		private static VersionConfig mInstance = null;

		public List<LimitVersion> LVLst;
		public List<ChannelControl> CCLst;
		public List<TextNode> TextLst;

		private VersionConfig()
		{
			LVLst = new List<LimitVersion>();
			CCLst = new List<ChannelControl>();
			TextLst = new List<TextNode>();
		}

		public static VersionConfig Instance
		{
			get
			{
				if (mInstance == null)
					mInstance = new VersionConfig();

				return mInstance;
			}
		}

		private void ClearData()
		{
			LVLst.Clear();
			CCLst.Clear();
			TextLst.Clear();
		}


		/// <summary>
		/// Returns false only when the file is missing.
		/// </summary>
		public bool LoadFromLocal()
		{
			string fileName = UpdateFileUtil.CalcLocalConfigFileFullPath(UpdateSetting.VersionFile);
			if (!UpdateFileUtil.IsFileExist(fileName))
			{
				Debug.LogError("VersionConfig:LoadFromLocal:Not Found!" + fileName);
				return false;
			}

			return LoadFromBytes(File.ReadAllBytes(fileName));
		}

		public bool LoadFromBytes(byte[] bytes)
		{
			// Clearing first makes each load replace the old data rather than append to it.
			ClearData();

			string content = UpdateUtil.BytesToUTF8String(bytes);
			XMLParser.XMLParser xmlParser = new XMLParser.XMLParser();
			XMLNode rootNode = xmlParser.Parse(content);
			// Text nodes are parsed first because LimitVersion entries look up their descriptions
			// in TextLst.
			XMLNodeList textNodeLst = rootNode.GetNodeList("Text.0.Node");
			// A missing section is logged and skipped, and the method still returns true.
			if (textNodeLst == null)
				Debug.LogError("VersionConfig:LoadFromBytes:Text/Node Not Found!");
			else
			{
				foreach (XMLNode node in textNodeLst)
				{
					TextNode text = new TextNode();
					text.Id = CastUtil.ParseInt(node.GetValue("Id"));
					text.Desc = node.GetValue("Desc");
					TextLst.Add(text);
				}
			}

			XMLNodeList lvNodeLst = rootNode.GetNodeList("LimitVersion.0.Node");
			if (lvNodeLst == null)
				Debug.LogError("VersionConfig:LoadFromBytes:LimitVersion/Node Not Found!");
			else
			{
				foreach (XMLNode node in lvNodeLst)
				{
					LimitVersion lv = new LimitVersion();
					lv.ChannelId = CastUtil.ParseUshort(node.GetValue("Id"));
					lv.MinVersion = node.GetValue("MinVersion");
					lv.RecVer = node.GetValue("RecVer");
					lv.Url = node.GetValue("Url");
					lv.RecDesc = node.GetValue("RecDesc");
					// Only the exact string 1 marks a version as blocked.
					lv.IsBlock = node.GetValue("IsBlock") == "1";
					lv.ForceDesc = node.GetValue("ForceDesc");
					// RecDesc and ForceDesc hold text ids. When an id matches a text node, the
					// field is replaced by that node's Desc with each backslash-n sequence turned
					// into a line break; otherwise the raw value stays.
					TextNode recText = this.GetTextById(CastUtil.ParseInt(lv.RecDesc));
					TextNode foreText = this.GetTextById(CastUtil.ParseInt(lv.ForceDesc));
					if (recText != null)
					{
						lv.RecDesc = recText.Desc.Replace("\\n", "\n");
					}
					if (foreText != null)
					{
						lv.ForceDesc = foreText.Desc.Replace("\\n", "\n");
					}
					LVLst.Add(lv);
				}
			}


			XMLNodeList ccNodeLst = rootNode.GetNodeList("ChannelControl.0.Node");
			if (ccNodeLst == null)
				Debug.LogError("VersionConfig:LoadFromBytes:ChannelControl/Node Not Found!");
			else
			{
				foreach (XMLNode node in ccNodeLst)
				{
					ChannelControl cc = new ChannelControl();
					cc.ChannelId = CastUtil.ParseUshort(node.GetValue("Id"));
					cc.Version = node.GetValue("Version");
					cc.ServerId = CastUtil.ParseUshort(node.GetValue("ServerId"));
					CCLst.Add(cc);
				}
			}

			return true;
		}
		/// <summary>
		/// Returns the first text with the given id, or null when none has it.
		/// </summary>
		private TextNode GetTextById(int id)
		{
			var text = from p in this.TextLst
					   where p.Id == id
					   select p;
			if (text != null)
			{
				var ret = text.ToArray();
				if (ret.Length > 0)
				{
					return ret[0];
				}
			}
			return null;
		}


		/// <summary>
		/// The first entry for the channel wins, and the result is null when there is none.
		/// </summary>
		public LimitVersion GetMinVersionByChannelId(int channelId)
		{
			for (int i = 0; i < LVLst.Count; i++)
			{
				if (LVLst[i].ChannelId == channelId)
				{
					return LVLst[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Both channel and version must match. It returns 0 when nothing matches, so a real server
		/// id of 0 cannot be told apart from no match.
		/// </summary>
		public ushort GetServerIdByChannelAndVersion(int channelId, string version)
		{
			for (int i = 0; i < CCLst.Count; i++)
			{
				if (CCLst[i].ChannelId == channelId)
				{
					if (CCLst[i].Version == version)
						return CCLst[i].ServerId;
				}
			}

			return 0;
		}

	}


}
