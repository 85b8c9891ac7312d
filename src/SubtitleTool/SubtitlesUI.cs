/*
 * Shows subtitles for its SubtitleManager. It subscribes PrintSubtitle and HideSubtitlePanel to
 * the manager's events, builds the print job that matches the manager's PrintType, and drives that
 * job every frame. Each shown line activates the panel, hands the text and duration to the job,
 * and plays the next clip from conversation. Start relies on localManager, which the manager sets
 * in its own Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SubtitleTool
{
	public class SubtitlesUI : MonoBehaviour
	{
		private const string SKIP_SINGLE = "Press {0} to continue";
		private const string SKIP_ALL = "Press {0} to skip";

		public Text skipSingleText;
		public Text skipAllText;
		public AudioClip[] conversation;

		private int index = 0;
		public SubtitleManager localManager { set; get; }

		private GameObject uiSubtitlePanel;
		private Text uiText;
		private float visibleUntilTime;
		private PrintJob printJob;

		void Awake()
		{
			uiSubtitlePanel = gameObject;
			// Passing true includes inactive objects; the first Text found in hierarchy order
			// receives the subtitle lines.
			uiText = GetComponentInChildren<Text>(true);
		}

		void Start()
		{
			localManager.SubscribeOnShowSubtitleEvent(PrintSubtitle);
			localManager.SubscribeOnHideSubtitleEvent(HideSubtitlePanel);
			InitSkipTexts();
			// The panel is this component's own object, so deactivating it also stops Update; the
			// print job runs only while a line is visible.
			HideSubtitlePanel();
			InitPrintJob();
		}

		void OnDestroy()
		{
			localManager.UnsubscribeOnShowSubtitleEvent(PrintSubtitle);
			localManager.UnsubscribeOnHideSubtitleEvent(HideSubtitlePanel);
		}

		void Update()
		{
			printJob.Update();
		}

		private void InitSkipTexts()
		{
			skipSingleText.enabled = localManager.GetSkipSingle().enabled;
			if (skipSingleText.enabled)
			{
				skipSingleText.text = string.Format(SKIP_SINGLE, localManager.GetSkipSingle().axis);
			}

			skipAllText.enabled = localManager.GetSkipAll().enabled;
			if (skipAllText.enabled)
			{
				skipAllText.text = string.Format(SKIP_ALL, localManager.GetSkipAll().axis);
			}
		}

		private void InitPrintJob()
		{
			switch (localManager.GetPrintType())
			{
				case SubtitleManager.PrintType.Show:
					printJob = new SimplePrintJob(localManager, uiText);
					break;
				case SubtitleManager.PrintType.CharByOne:
					printJob = new PrintCharByOneJob(localManager, uiText, localManager.GetCharPauseTime());
					break;
			}
		}

		private void PrintSubtitle(string text, float duration)
		{
			uiSubtitlePanel.SetActive(true);
			printJob.SetText(text, duration);
			// index grows with every shown line across all loads, so the nth line shown since
			// start plays clip n.
			GetComponent<AudioSource>().PlayOneShot(conversation[index]);
			index++;
		}

		private void HideSubtitlePanel()
		{
			uiSubtitlePanel.SetActive(false);
		}
	}
}
