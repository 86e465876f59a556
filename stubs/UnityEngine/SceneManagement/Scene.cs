// Stand-in for UnityEngine.SceneManagement.Scene: the name and build index of a registered scene.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly int buildIndex_;
		readonly string name_;

		internal Scene(int buildIndex, string name)
		{
			buildIndex_ = buildIndex;
			name_ = name;
		}

		public int buildIndex
		{
			get { return buildIndex_; }
		}

		public string name
		{
			get { return name_; }
		}
	}
}
