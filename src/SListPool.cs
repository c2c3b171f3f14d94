using System.Collections.Generic;

public static class SListPool<T>
{
	private static Stack<List<T>> mPool = new Stack<List<T>>();

	public static List<T> Get()
	{
		return mPool.Count > 0 ? mPool.Pop() : new List<T>();
	}

	/// <summary>
	/// The list is cleared and kept for the next Get.
	/// </summary>
	public static void Release(List<T> list)
	{
		list.Clear();
		mPool.Push(list);
	}
}
