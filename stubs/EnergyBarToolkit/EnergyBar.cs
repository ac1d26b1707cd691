// Stand-in for the gauge plug-in's bar and renderers: they keep their values, size and position
// and draw nothing.
using UnityEngine;

namespace EnergyBarToolkit {
	public class EnergyBar : MonoBehaviour {
		public int valueCurrent;
		public int valueMax = 100;

		public void SetValueMax(int value) { valueMax = value; }
		public void SetValueCurrent(int value) { valueCurrent = value; }
	}

	public class EnergyBarRenderer : MonoBehaviour {
		public Vector2 size;
		public Vector2 screenPosition;
	}

	public class EnergyBarSequenceRenderer : MonoBehaviour {
		public Vector2 size;
		public Vector2 position;
	}
}
