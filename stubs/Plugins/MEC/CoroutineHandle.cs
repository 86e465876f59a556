// Stand-in for MEC's coroutine handle: names one coroutine started by Timing.RunCoroutine.
namespace MEC
{
	public struct CoroutineHandle
	{
		public readonly int id;

		public CoroutineHandle(int id)
		{
			this.id = id;
		}
	}
}
