/*
 * Maps message codes to creators of proto objects. A typed creator builds a new T through its
 * default constructor. Registering a code without a type stores a null creator, so
 * CreateProtoObject returns null for that code, as it does for unknown codes. Registering a code
 * again keeps the first entry and only logs when the types differ.
 */
using System;
using System.Collections.Generic;

using CyveNex;
using UnityEngine;

namespace MainLogic
{
	abstract class IProtoObjectCreator
	{
	    public abstract IProtoObject Create();
	    /// <summary>
	    /// Used here only to report conflicting registrations.
	    /// </summary>
	    public abstract Type GetObjectType();
	}

	class ProtoObjectCreator<T> : IProtoObjectCreator where T : IProtoObject, new()
	{
	    public override IProtoObject Create()
	    {
	        return new T();
	    }

	    public override Type GetObjectType()
	    {
	        return typeof(T);
	    }
	}

	class ProtoObjectFactory
	{
	    Dictionary<uint, IProtoObjectCreator> m_creatorSet = new Dictionary<uint, IProtoObjectCreator>();

	    public ProtoObjectFactory() { }

	    public void RegisterCreator<T>(uint uMsgID) where T : IProtoObject, new()
	    {
	        IProtoObjectCreator creator = null;
	        if (!m_creatorSet.TryGetValue(uMsgID, out creator))
	        {
	            m_creatorSet[uMsgID] = new ProtoObjectCreator<T>();
	        }
	        else
	        {
	            if (creator.GetObjectType() != typeof(T))
	            {
	                // The first creator stays in place. The log names the existing type and then
	                // the new one.
	                Debug.LogError(string.Format("RegisterCreator type conflict：{0}，{1}", creator.GetObjectType(), typeof(T)));
	            }
	        }
	    }

	    public void RegisterCreator(uint uMsgID)
	    {
	        IProtoObjectCreator creator = null;
	        if (!m_creatorSet.TryGetValue(uMsgID, out creator))
	        {
	            // A null entry marks the code as registered with no object type.
	            m_creatorSet[uMsgID] = null;
	        }
	        else if (creator != null)
	        {
	            Debug.LogError(string.Format("RegisterCreator type conflict：{0},null", creator.GetObjectType()));
	        }
	    }

	    public IProtoObject CreateProtoObject(uint uMsgID)
	    {
	        IProtoObjectCreator creator = null;
	        if (m_creatorSet.TryGetValue(uMsgID, out creator))
	        {
	            if (creator != null)
	            {
	                return creator.Create();
	            }
	        }
	        return null;
	    }

	}
}
