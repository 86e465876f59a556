// Stand-in for UnityEngine.Random: ints in [min, max), floats in [min, max].
namespace UnityEngine
{
	public static class Random
	{
		static System.Random random_ = new System.Random();

		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return random_.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)random_.NextDouble() * (max - min);
		}

		public static int RandomRange(int min, int max)
		{
			return Range(min, max);
		}

		/// <summary>
		/// Never reaches 1 here; Unity's value includes 1.
		/// </summary>
		public static float value
		{
			get { return (float)random_.NextDouble(); }
		}

	}
}
