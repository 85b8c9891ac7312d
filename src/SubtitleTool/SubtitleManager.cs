/*
 * Coordinates subtitle playback. It reads files through SubtitleDataSet, queues lines by label,
 * and announces each line and each hide through two events that SubtitlesUI subscribes to. Load
 * queues a conversation or a single line and shows the first one. Print jobs call EndCurrent when
 * a line is finished, which shows the next queued line or hides the panel when the queue is empty.
 * CancelNow empties the queue and hides at once, while CancelAfterCurrent only empties it. Awake
 * links the UI to this manager, and Start builds the data set from the first listed file, so Load
 * needs Start to have run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SubtitleTool
{
	public class SubtitleManager : MonoBehaviour
	{
		[Serializable]
		public class SkipSubtitles
		{
			public bool enabled;
			public string axis;

			/// <summary>
			/// Returns true only on the frame the named button goes down; a disabled skip never
			/// fires, and a null axis throws only when the skip is enabled.
			/// </summary>
			public bool SkipSubtitle()
			{
				if (enabled)
				{
					if (axis == null)
					{
						throw new NullReferenceException("Skip axis is not set! Please set Input axis if you want to use skip.");
					}
					return Input.GetButtonDown(axis);
				}
				return false;
			}
		}

		public enum PrintType
		{
			Show, CharByOne
		}

		public delegate void ShowSubtitleDelegate(string text, float duration);

		public delegate void HideSubtitleDelegate();

		public SubtitlesUI ui;
		public Delimiter delimiter;

		[Header("Subtitle skip")]
		public SkipSubtitles skipAll;
		public SkipSubtitles skipSingle;
		public List<TextAsset> files;

		[Header("Print type")]
		public PrintType printType;

		private event ShowSubtitleDelegate OnShowSubtitle;
		private event HideSubtitleDelegate OnHideSubtitle;

		private SubtitleDataSet data;
		private string currentSubtitle;
		/// <summary>
		/// Only one action is held, and a later LoadActionTrigger replaces it.
		/// </summary>
		private Action action;

		[Header("Dynamic duration")]
		public bool useDynamicSubtitleDuration = true;
		public float minSubtitleDuration = 0.6f;
		public double timePerCharacter = 0.0357142857142857;

		[Header("Fixed duration")]
		public float subtitleDuration = 2;
		public float printCharPause = 0.05f;

		public void Load(string label, bool isConversation)
		{
			if (isConversation)
			{
				LoadConversation(label);
			}
			else
			{
				LoadSubtitle(label);
			}
		}

		public void LoadActionTrigger(string label, bool isConversation, Action action)
		{
			// The "trigger " prefix means the file label must read "trigger <label>", or "begin
			// trigger <label>" for a conversation. The first line is shown before the callback is
			// subscribed, and a failed Load throws before the action is stored.
			Load(SubtitleDataSet.TRIGGER + label, isConversation);
			this.action = action;
			SubscribeOnHideSubtitleEvent(InvokeTriggeredActionWrapper);
		}

		public void FetchFromFile(string filename)
		{
			data.Fetch(filename);
		}

		public void EndCurrent()
		{
			// With one line left queued, that line is shown; the following call finds the queue
			// empty and hides.
			if (!data.IsConversationDone())
			{
				ShowSubtitle();
			}
			else
			{
				HideSubtitle();
			}
		}

		public void CancelNow()
		{
			data.ClearQueue();
			HideSubtitle();
		}

		public void CancelAfterCurrent()
		{
			data.ClearQueue();
		}

		public void SubscribeOnShowSubtitleEvent(ShowSubtitleDelegate showSub)
		{
			OnShowSubtitle += showSub;
		}

		public void UnsubscribeOnShowSubtitleEvent(ShowSubtitleDelegate showSub)
		{
			OnShowSubtitle -= showSub;
		}

		public void SubscribeOnHideSubtitleEvent(HideSubtitleDelegate hideSub)
		{
			OnHideSubtitle += hideSub;
		}

		public void UnsubscribeOnHideSubtitleEvent(HideSubtitleDelegate hideSub)
		{
			OnHideSubtitle -= hideSub;
		}
		
		public bool SkipSingle()
		{
			return skipSingle.SkipSubtitle();
		}
		
		public bool SkipAll()
		{
			return skipAll.SkipSubtitle();
		}
		
		public SkipSubtitles GetSkipSingle()
		{
			return skipSingle;
		}
		
		public SkipSubtitles GetSkipAll()
		{
			return skipAll;
		}
		
		public PrintType GetPrintType()
		{
			return printType;
		}
		
		public float GetCharPauseTime()
		{
			return printCharPause;
		}

		private void LoadSubtitle(string label)
		{
			bool conversationExists = data.LoadSubtitle(label);
			if (conversationExists)
			{
				ShowSubtitle();
			}
			else
			{
				// A missing label throws here, so Load never fails silently.
				throw new NullReferenceException(string.Format("No subtitle with label: {0}", label));
			}
		}
		
		private void LoadConversation(string label)
		{
			bool conversationExists = data.LoadConversation(label);
			if (conversationExists)
			{
				ShowSubtitle();
			}
			else
			{
				throw new NullReferenceException(string.Format("No conversation with label: {0}", label));
			}
		}

		private void InvokeTriggeredActionWrapper()
		{
			// Unsubscribing before invoking makes the action run once; later hides do not repeat
			// it.
			UnsubscribeOnHideSubtitleEvent(InvokeTriggeredActionWrapper);
			action.Invoke();
		}

		private void ShowSubtitle()
		{
			// With no show subscriber, no line is dequeued and the queue keeps its lines.
			if (OnShowSubtitle != null)
			{
				currentSubtitle = data.GetNextSubtitle();
				float duration;
				if (useDynamicSubtitleDuration)
				{
					// Example: a 40-character line gives about 1.43 s, while a 10-character line
					// gives about 0.36 s, which is raised to the 0.6 s minimum.
					duration = (float)(currentSubtitle.Length * timePerCharacter);
					if (duration < minSubtitleDuration)
					{
						duration = minSubtitleDuration;
					}
				}
				else
				{
					duration = subtitleDuration;
				}
				OnShowSubtitle(currentSubtitle, duration);
			}
		}

		private void HideSubtitle()
		{
			if (OnHideSubtitle != null)
			{
				OnHideSubtitle();
			}
		}

		private void Log(string subtitle, float duration)
		{
				Debug.Log(subtitle + " | " + duration.ToString());
		}

		/// <summary>
		/// Only when ui is unset is it looked up; a ui found or assigned in the inspector is given
		/// this manager.
		/// </summary>
		void Awake()
		{
			if (ui == null)
			{
				ui = GetComponentInChildren<SubtitlesUI>();
				if (ui == null)
				{
					throw new UnityException("Reference to SubtitleUI of this manager is not set and UI is not in his transform hierarchy.");
				}
			}
			ui.localManager = this;
		}

		void Start()
		{
			// Load and FetchFromFile need data, which exists only after this Start has run.
			data = new SubtitleDataSet(delimiter);
			//only first is loaded at start
			data.Fetch(files[0]);
		}
	}
}
