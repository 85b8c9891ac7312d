/*
 * Prints a line typewriter-style. Each frame, Update appends the next character once charPause has
 * passed since the last one, until the whole text is shown. Marking printing as done starts the
 * countdown, so duration counts from the moment the last character appears. A single-skip press
 * during printing shows the full text at once. A second press, or the end of the countdown, makes
 * the manager end the current line.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

namespace SubtitleTool
{
	public class PrintCharByOneJob : PrintJob
	{
		private float charPause;
		private float timeForNextChar;
		private int charIndex;
		private StringBuilder builder;
		private float hideAtTime;
		private bool _isDonePrinting;
		private bool isDonePrinting
		{
			get { return _isDonePrinting; }
			// Every true assignment sets hideAtTime again, including a repeated one.
			set
			{
				if (value)
				{
					hideAtTime = Time.time + duration;
				}
				_isDonePrinting = value;
			}
		}
		
		public PrintCharByOneJob(SubtitleManager localManager, Text uiText, float charPause) : base(localManager, uiText)
		{
			this.charPause = charPause;
			isDonePrinting = false;
			builder = new StringBuilder();
		}

		public override void Update()
		{
			base.Update();
			if (!isDonePrinting)
			{
				DoPrint();
			}
		}
		
		public override void SetText(string text, float duration)
		{
			base.SetText(text, duration);
			charIndex = 0;
			isDonePrinting = false;
			// Setting this to the current time lets the first character print on the next DoPrint.
			timeForNextChar = Time.time;
			builder.Clear();
		}
		
		protected override void DoPrint()
		{
			if (timeForNextChar <= Time.time)
			{
				// At most one character is added per call, so a charPause shorter than a frame
				// still prints only one character per frame.
				builder.Append(text[charIndex]);
				uiText.text = builder.ToString();
				timeForNextChar = Time.time + charPause;
				charIndex++;
				if (charIndex >= text.Length)
				{
					isDonePrinting = true;
				}
			}
		}
		
		protected override bool Continue()
		{
			if (!isDonePrinting)
			{
				return localManager.SkipSingle();
			}
			return hideAtTime <= Time.time || localManager.SkipSingle();
		}

		protected override void DoContinue()
		{
			if (!isDonePrinting)
			{
				uiText.text = text;
				isDonePrinting = true;
			}
			else
			{
				localManager.EndCurrent();
			}
		}
	}
}
