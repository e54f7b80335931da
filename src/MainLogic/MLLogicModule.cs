/*
 * Base class for logic modules: AttachFramework stores the owning MLFramework, then calls the
 * OnAttachd hook that subclasses override.
 */
using UnityEngine;
using CyveNex;

namespace MainLogic
{
	public class MLLogicModule
	{
		private MLFramework m_framework;
		public MLLogicModule(){}

	    public MLFramework Framework
		{
			get{ return this.m_framework;}
		}

		public void AttachFramework( MLFramework fw )
		{
			m_framework = fw;
			
			this.OnAttachd( this.Framework );
		}

		protected virtual void OnAttachd( MLFramework fw ){}
	}
}
