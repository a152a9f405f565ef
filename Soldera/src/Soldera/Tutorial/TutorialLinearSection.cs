/*
 * Holds an ordered group of linear tutorial steps along with the section's label, position and
 * completion flag. Steps are stored three ways: as an interface list for callers, a concrete list
 * for disposal, and a dictionary for lookup by step type. AddStep keeps all three in step with
 * each other. Dispose tears them down, after which the getters return null.
 */
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;

namespace SOLDERA.Tutorial
{
	public class TutorialLinearSection : System.IDisposable, ITutorialLinearSection
	{
		private List<ITutorialLinearStep> _aiSteps = new List<ITutorialLinearStep>();
		private List<TutorialLinearStep> _aSteps = new List<TutorialLinearStep>();
		private System.Collections.Generic.Dictionary<TutorialsLinearStepType, TutorialLinearStep> _dSteps = new System.Collections.Generic.Dictionary<TutorialsLinearStepType, TutorialLinearStep>();

		private TutorialsLinearSectionType _type;
		private int _index;
		private string _text;
		private int _stepsCount;
		private bool _isComplete;

		#region Methods

		/// <summary>
		/// Gives the step its 0-based position before appending, so the first step gets 0.
		/// Dictionary.Add throws on a repeated step type after both lists have already taken the
		/// step, leaving the count and the dictionary behind the lists.
		/// </summary>
		public void AddStep(TutorialLinearStep step) {
			step.IndexInSection = _aSteps.Count;
			_aiSteps.Add(step);
			_aSteps.Add(step);
			_dSteps.Add(step.Type, step);
			step.Section = this;
			this._stepsCount++;
		}

		public ITutorialLinearStep GetStep(int index) {
			// Covers a disposed section as well as an out-of-range index, returning null rather
			// than throwing.
			if (_aiSteps == null || index < 0 || index >= _aiSteps.Count)
				return null;
			return _aiSteps[index];
		}

		public ITutorialLinearStep GetStep(TutorialsLinearStepType stepType) {
			if (_dSteps == null)
				return null;
			
			TutorialLinearStep retValue = null;
			
			// A missing type leaves retValue null, so null means "not in this section".
			_dSteps.TryGetValue(stepType, out retValue);
			
			return retValue;
		}
		#endregion

		#region Properties

		public int StepsCount {
			get { return _stepsCount;}
		}
		
		public IEnumerator<ITutorialLinearStep> GetSteps() {
			if (_aiSteps == null)
				return null;

			return _aiSteps.GetEnumerator();
		}

		public string Text {
			get { return _text;}
			set { _text = value; }
		}

		public int Index {
			get { return _index;}
			set { _index = value; }
		}

		public TutorialsLinearSectionType Type {
			get { return _type; }
			set { _type = value;}
		}

		public bool IsComplete {
			get { return _isComplete; }
			set { _isComplete = value; }
		}
		#endregion

		public void Dispose()
		{
			if (_aSteps != null)
			{
				// The count is read once into _I before the loop starts.
				for (int _I = _aSteps.Count, i = 0; i < _I; i++)
				{
					_aSteps[i].Dispose();
				}
			}

			_aSteps = null;
			_aiSteps = null;
			_dSteps = null;
			_stepsCount = 0;
			_isComplete = false;
		}
	}
}
