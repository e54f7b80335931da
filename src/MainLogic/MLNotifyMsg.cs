/*
 * Logic module that declares enums for a notification's source, kind and content. Its event passes
 * these to handlers together with an arbitrary parameter.
 */
using System;
using UnityEngine;

namespace MainLogic
{
	/// <summary>
	/// 通知消息界面、消息类型、消息内容、回调参数
	/// </summary>
	public class MLNotifyMsg : MLLogicModule
	{
	    public enum From
	    {
	        Login,
	        Lobby,
	        Game
	    }

	    public enum Type
	    {
	        Normal,
	        Confirm
	    }

	    public enum Content
	    {
	        KickOutTableByUser,
	        KickOutTableBySys
	    }

	    public delegate void OnNotifyMsgT(From from, Type type, Content content, object param);

	    public event OnNotifyMsgT OnNotifyMsg;

	    public MLNotifyMsg()
	    {

	    }

	    protected override void OnAttachd(MLFramework fw)
	    {

	    }
	}
}
