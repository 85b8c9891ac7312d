/*
 * Base class for the printers that SubtitlesUI updates every frame. Update first asks the subclass
 * whether to move on (Continue and then DoContinue). Only when the subclass does not move on can a
 * skip-all press clear the manager's queue and hide the panel. SetText stores the line and its
 * display time for the subclasses.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SubtitleTool
{
	public abstract class PrintJob
	{
		protected SubtitleManager localManager;
		protected string text;
		protected float duration;
		protected Text uiText;
		
		protected abstract void DoPrint();
		protected abstract bool Continue();
		protected abstract void DoContinue();
		
		public PrintJob(SubtitleManager localManager, Text uiText)
		{
			this.localManager = localManager;
			this.uiText = uiText;
		}

		public virtual void Update()
		{
			if (Continue())
			{
				DoContinue();
			} 
			else if(SkipAll())
			{
				DoSkipAll();
			}
		}
		
		public virtual void SetText(string text, float duration)
		{
			this.text = text;
			this.duration = duration;
		}

		#region Skip
		
		protected bool SkipAll()
		{
			return localManager.SkipAll();
		}
		
		protected void DoSkipAll()
		{
			localManager.CancelNow();
		}
		
		#endregion
	}
}
