/*
 * Splits a delimited text file into rows of columns and queues subtitle texts by label. Column 0
 * holds the text and column 1 holds the label. A conversation runs from the row labelled "begin
 * <label>" to the next "end" row, and both of those rows are included. SubtitleManager loads rows
 * into the queue, then dequeues them one at a time until IsConversationDone returns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SubtitleTool
{
	public class SubtitleDataSet
	{
		public const string BEGIN = "begin ";
		public const string END = "end";
		public const string TRIGGER = "trigger ";

		private const int TEXT_COLUMN = 0;
		private const int META_COLUMN = 1;

		private char delimiter;
		private string[][] allSubtitles;
		private Queue<string> activeConversation;
		private string currentSubtitle;

		public SubtitleDataSet(Delimiter delimiter)
		{
			this.delimiter = (char)delimiter;
			this.activeConversation = new Queue<string>();
		}

		public void Fetch(string filename)
		{
			var subtitlesFile = Resources.Load("Subtitles/" + filename) as TextAsset;
			Fetch(subtitlesFile);
		}

		public void Fetch(TextAsset asset)
		{
			// Trim drops the trailing newline, so no empty last row is made. Lines split only on
			// '\n', so a '\r' stays at the end of each row's last column; labels are trimmed
			// before they are compared.
			string[] lines = asset.text.Trim().Split('\n');

			allSubtitles = new string[lines.Length][];
			for (int i = 0; i < lines.Length; i++)
			{
				allSubtitles[i] = lines[i].Split(this.delimiter);
			}
			
			// Queued texts from the previous file are discarded.
			activeConversation.Clear();
		}

		public bool IsConversationDone()
		{
			if (activeConversation.Count == 0)
			{
				// An empty queue also resets currentSubtitle.
				currentSubtitle = null;
				return true;
			}
			return false;
		}
		
		public string GetNextSubtitle()
		{
			currentSubtitle = activeConversation.Dequeue();
			return currentSubtitle;
		}

		public void ClearQueue()
		{
			activeConversation.Clear();
		}

		public bool LoadConversation(string label)
		{
			int index = GetIndexByLabel(BEGIN + label);
			if(index > -1)
			{
				// The search for the end row starts at the begin row, so the first "end" after it
				// closes the conversation.
				int endIndex = GetIndexByLabel(END, index);
				if (endIndex > -1)
				{
					// The begin and end rows' texts are queued too: begin at row 4 and end at row
					// 7 queue four lines, added after anything already queued.
					for(int i = index; i <= endIndex; i++)
					{
						activeConversation.Enqueue(allSubtitles[i][TEXT_COLUMN]);
					}
					return true;
				}
				else
				{
					throw new InvalidOperationException(string.Format("Can not find 'end' for conversation with label '{0}'", label));
				}
			}
			return false;
		}

		public bool LoadSubtitle(string label)
		{
			int i = GetIndexByLabel(label);
			if (i > -1)
			{
				activeConversation.Enqueue(allSubtitles[i][TEXT_COLUMN]);
				return true;
			}
			return false;
		}
		
		private int GetIndexByLabel(string label, int start = 0)
		{
			for (int i = start; i < allSubtitles.GetLength(0); i++)
			{
				// Each row scanned needs at least two columns, or this index throws.
				if (allSubtitles[i][META_COLUMN].Trim().Equals(label))
				{
					return i;
				}
			}
			return -1;
		}
	}
}
