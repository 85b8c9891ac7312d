/*
 * Shows the whole line at once when SetText is called. The line stays until duration seconds pass
 * or a single-skip press arrives, and then the manager shows the next queued line or hides the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SubtitleTool
{
	public class SimplePrintJob : PrintJob
	{
		private float visibleUntilTime;

		public SimplePrintJob(SubtitleManager localManager, Text uiText) : base(localManager, uiText)
		{
		}

		public override void SetText(string text, float duration)
		{
			base.SetText(text, duration);
			DoPrint();
		}

		protected override void DoPrint()
		{
			uiText.text = text;
			visibleUntilTime = Time.time + duration;
		}

		protected override bool Continue()
		{
			if(visibleUntilTime <= Time.time)
			{
				return true;
			}
			return localManager.SkipSingle();
		}

		protected override void DoContinue()
		{
			localManager.EndCurrent();
		}
	}
}
