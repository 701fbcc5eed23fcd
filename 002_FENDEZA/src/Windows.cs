/*
 * Defines the lifecycle hooks of a window component and two MonoBehaviour implementations that
 * forward each hook to a presenter object chosen by window name. InitPresenter must be called
 * first: it finds the type named FENDEZA plus the window name, creates the presenter and looks up
 * one method per hook. Windows_Develop uses .NET reflection on a type found by
 * System.Type.GetType, while Windows_IOS goes through an ILRuntime application domain reached via
 * GameController. Both run OnUpdate from Unity's per-frame Update, which does nothing when the
 * presenter has no OnUpdate.
 */
using System;
using System.Reflection;
using UnityEngine;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;

public abstract class Windows_Base : MonoBehaviour
{
    /// <summary>
    /// Implementations must run this before any other hook, since every forward uses the presenter
    /// it creates.
    /// </summary>
    public abstract void InitPresenter(string windowName);

    public abstract void BindView();
    public abstract void Init();
    public abstract void OnRefresh();
    public abstract void Show();
    public abstract void OnShow();
    public abstract void OnUpdate();
    public abstract void Close();
    public abstract void OnClose();
    public abstract void Hide();
    public abstract void OnHide();
    public abstract void OnExit();
    public abstract void OnDestory();
}

namespace FENDEZA 
{
    public class Windows_Develop : Windows_Base
    {
        //type object 
        Type m_type;
        object m_presenter = null;

        //MethodInfo 方法
        MethodInfo mFnInit;
        MethodInfo mFnShow;
        MethodInfo mFnClose;
        MethodInfo mFnHide;
        MethodInfo mFnOnShow;
        MethodInfo mFnOnUpdate;
        MethodInfo mFnOnClose;
        MethodInfo mFnOnHide;
        MethodInfo mFnOnExit;
        MethodInfo mFnOnRefresh;
        MethodInfo mFnOnDestory;
        MethodInfo mFnBindView;

        bool _isStart = false;
        public override void InitPresenter(string windowName)
        {
           // Without an assembly name, Type.GetType searches only the calling assembly and the
           // core library, so the presenter class must live there. Activator.CreateInstance then
           // needs a public parameterless constructor.
           m_type = System.Type.GetType("FENDEZA."+windowName);
           m_presenter = System.Activator.CreateInstance(m_type);

		   // GetMethod returns null for a missing public method and throws for overloaded names.
		   // Every forward except OnUpdate invokes the result without a null check, so the
		   // presenter must define these methods.
		   mFnInit = m_type.GetMethod("Init");
		   mFnShow = m_type.GetMethod("Show");
		   mFnClose =  m_type.GetMethod("Close");
		   mFnHide = m_type.GetMethod("Hide");
		   mFnOnShow = m_type.GetMethod("OnShow");
		   mFnOnUpdate = m_type.GetMethod("OnUpdate");
		   mFnOnClose  = m_type.GetMethod("OnClose");
		   mFnOnHide = m_type.GetMethod("OnHide");
		   mFnOnExit = m_type.GetMethod("OnExit");
		   mFnOnRefresh = m_type.GetMethod("OnRefresh");
		   mFnOnDestory = m_type.GetMethod("OnDestory");
		   mFnBindView = m_type.GetMethod("BindView");
        }
        /// <summary>
        /// Unity calls Update each frame while the component is enabled, so the presenter's
        /// OnUpdate runs once per frame.
        /// </summary>
        void Update()
        {
            OnUpdate();
        }
        public override void BindView()
        {
            // The presenter's BindView receives this window's GameObject as its single argument.
            mFnBindView.Invoke(m_presenter, new object[] { this.gameObject });
        }
        public override void Init() 
        {
            mFnInit.Invoke(m_presenter, null);
        }
		public override void OnRefresh() 
        {
            mFnOnRefresh.Invoke(m_presenter, null);
        }
        public override void Show() 
        {
            mFnShow.Invoke(m_presenter, null);
        }
        public override void OnShow() 
        {
            mFnOnShow.Invoke(m_presenter, null);
        }
        public override void OnUpdate() 
        {
            // OnUpdate is the only presenter method allowed to be absent.
            if (mFnOnUpdate == null) return;
            mFnOnUpdate.Invoke(m_presenter, null);
        }
        public override void Close() 
        {
            mFnClose.Invoke(m_presenter, null);
        }
        public override void OnClose() 
        {
            mFnOnClose.Invoke(m_presenter, null);
        }
        public override void Hide() 
        {
            mFnHide.Invoke(m_presenter, null);
        }
        public override void OnHide() 
        {
            mFnOnHide.Invoke(m_presenter, null);
        }
        public override void OnExit() 
        {
            mFnOnExit.Invoke(m_presenter, null);
        }
		public override void OnDestory() 
        {
            mFnOnDestory.Invoke(m_presenter, null);
        }
    }

    public class Windows_IOS : Windows_Base
    {
        //type object 
        IType m_iType = null;
        object m_presenter = null;

        //IMethod 方法
        IMethod mIInit;
        IMethod mIShow;
        IMethod mIClose;
        IMethod mIHide;
        IMethod mIOnShow;
        IMethod mIOnUpdate;
        IMethod mIOnClose;
        IMethod mIOnHide;
        IMethod mIOnExit;
        IMethod mIOnRefresh;
        IMethod mIOnDestory;
        IMethod mIBindView;

        public override void InitPresenter(string windowName)
        {
            Debuger.Log("=====InitPresenter=====");
            // The type is looked up by full name in the ILRuntime domain, and that domain, not
            // Activator, creates the presenter.
            m_iType = GameController.I.Appdomain.LoadedTypes["FENDEZA." + windowName];
            m_presenter = GameController.I.Appdomain.Instantiate("FENDEZA." + windowName);
            // The second argument is the parameter count: zero for the hooks and one for BindView.
            mIInit = m_iType.GetMethod("Init", 0);
            mIShow = m_iType.GetMethod("Show", 0);
            mIClose = m_iType.GetMethod("Close", 0);
            mIHide = m_iType.GetMethod("Hide", 0);
            mIOnShow = m_iType.GetMethod("OnShow", 0);
            mIOnUpdate = m_iType.GetMethod("OnUpdate", 0);
            mIOnClose = m_iType.GetMethod("OnClose", 0);
            mIOnHide = m_iType.GetMethod("OnHide", 0);
            mIOnExit = m_iType.GetMethod("OnExit", 0);
            mIOnRefresh = m_iType.GetMethod("OnRefresh", 0);
            mIOnDestory = m_iType.GetMethod("OnDestory", 0);
            mIBindView = m_iType.GetMethod("BindView", 1);
        }
        void Update()
        {
            OnUpdate();
        }
        public override void BindView()
        {
            Debuger.Log("=====BindView=====");
            // Passes the GameObject as the one argument, matching the count used when BindView was
            // looked up.
            GameController.I.Appdomain.Invoke(mIBindView, m_presenter, this.gameObject);
        }
        public override void Init()
        {
            Debuger.Log("=====Init=====");
            GameController.I.Appdomain.Invoke(mIInit, m_presenter);
        }
        public override void OnRefresh()
        {
            Debuger.Log("=====OnRefresh=====");
            GameController.I.Appdomain.Invoke(mIOnRefresh, m_presenter);
        }
        public override void Show()
        {
            Debuger.Log("=====Show=====");
            GameController.I.Appdomain.Invoke(mIShow, m_presenter);
        }
        public override void OnShow()
        {
            Debuger.Log("=====OnShow=====");
            GameController.I.Appdomain.Invoke(mIOnShow, m_presenter);
        }
        public override void OnUpdate()
        {
            if (mIOnUpdate == null) return;

            GameController.I.Appdomain.Invoke(mIOnUpdate, m_presenter);
        }
        public override void Close()
        {
            Debuger.Log("=====Close=====");
            GameController.I.Appdomain.Invoke(mIClose, m_presenter);
        }
        public override void OnClose()
        {
            Debuger.Log("=====OnClose=====");
            GameController.I.Appdomain.Invoke(mIOnClose, m_presenter);
        }
        public override void Hide()
        {
            Debuger.Log("=====Hide=====");
            GameController.I.Appdomain.Invoke(mIHide, m_presenter);
        }
        public override void OnHide()
        {
            Debuger.Log("=====OnHide=====");
            GameController.I.Appdomain.Invoke(mIOnHide, m_presenter);
        }
        public override void OnExit()
        {
            Debuger.Log("=====OnExit=====");
            GameController.I.Appdomain.Invoke(mIOnExit, m_presenter);
        }
        public override void OnDestory()
        {
            Debuger.Log("=====OnDestory=====");
        }


        /// <summary>
        /// Unity's destroy callback, spelled OnDestroy, routes into the abstract OnDestory hook.
        /// </summary>
        void OnDestroy()
        {
            this.OnDestory();
        }
    }
}
