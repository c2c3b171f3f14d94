using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Pool of inactive copies of one prefab; callers activate what they get.
/// </summary>
public class UnityObjectPool<T> where T : Object
{
    private T mPrefab;
    private Action<T> mOnCreate;
    private Stack<T> mPool = new Stack<T>();

    public void Load(T prefab, int count, Action<T> onCreate)
    {
        mPrefab = prefab;
        mOnCreate = onCreate;
        for (int i = 0; i < count; i++)
        {
            mPool.Push(Create());
        }
    }

    /// <summary>
    /// Creates a new copy when the pool is empty.
    /// </summary>
    public T Request()
    {
        return mPool.Count > 0 ? mPool.Pop() : Create();
    }

    public void Return(T item)
    {
        mPool.Push(item);
    }

    T Create()
    {
        T item = Object.Instantiate(mPrefab);
        GameObject go = item as GameObject;
        if (go == null)
            go = (item as Component).gameObject;
        go.SetActive(false);
        if (mOnCreate != null)
            mOnCreate(item);
        return item;
    }
}
