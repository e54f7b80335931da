/*
 * Base class for optional framework modules: AttachFramework stores the owning MLFramework, then
 * calls the OnAttachd hook that subclasses override.
 */
using UnityEngine;

namespace MainLogic
{
	public class MLExtendModule
	{
		private MLFramework m_framework;
		public MLExtendModule(){}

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
