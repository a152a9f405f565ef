/*
 * Holds the state of one linear tutorial step: its type, text, completion flag, positions within
 * its section and overall, and a back-reference to the section that owns it.
 */
using Com.NordeVo.Calls.Dto;

namespace SOLDERA.Tutorial
{
	public class TutorialLinearStep : System.IDisposable, ITutorialLinearStep
	{
		private TutorialsLinearStepType _type;
		private bool _isComplete;
		private int _indexInSection;
		private int _indexInGlobal;
		private string _text;
		private TutorialLinearSection _section;
		public bool IsKeyStep = false;

		/// <summary>
		/// Clears only the section link and the completion flag; type, text and both indices keep
		/// their values.
		/// </summary>
		public void Dispose()
		{
			_section = null;
			_isComplete = false;
		}

		public ITutorialLinearSection Section
		{
			get { return _section;}
			// Casts to the concrete class, so a non-null section of any other
			// ITutorialLinearSection type throws InvalidCastException.
			set { _section = (TutorialLinearSection)value; }
		}

		public string Text
		{
			get { return _text;}
			set	{ _text = value; }
		}

		public int IndexInGlobal
		{
			get { return _indexInGlobal; }
			set	{ _indexInGlobal = value;}
		}

		public int IndexInSection
		{
			get { return _indexInSection; }
			set	{ _indexInSection = value;}
		}

		public bool IsComplete
		{
			get { return _isComplete; }
			set { _isComplete = value; }
		}

		public TutorialsLinearStepType Type
		{
			get { return _type; }
			set { _type = value; }
		}
	}
}
