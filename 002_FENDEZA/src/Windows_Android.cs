/*
 * Forwards a window's lifecycle hooks to a presenter through .NET reflection, taking the presenter
 * type from the assembly held at GameController.I.Assembly. InitPresenter must run first; it
 * creates the presenter with Activator and caches one MethodInfo per hook.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace FENDEZA
{
    public class Windows_Android : Windows_Base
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

        public override void InitPresenter(string windowName)
        {
            // Assembly.GetType returns null for an unknown name, and CreateInstance then throws on
            // the null type.
            m_type = GameController.I.Assembly.GetType("FENDEZA." + windowName);
            m_presenter = Activator.CreateInstance(m_type);

            mFnInit = m_type.GetMethod("Init");
            mFnShow = m_type.GetMethod("Show");
            mFnClose = m_type.GetMethod("Close");
            mFnHide = m_type.GetMethod("Hide");
            mFnOnShow = m_type.GetMethod("OnShow");
            mFnOnUpdate = m_type.GetMethod("OnUpdate");
            mFnOnClose = m_type.GetMethod("OnClose");
            mFnOnHide = m_type.GetMethod("OnHide");
            mFnOnExit = m_type.GetMethod("OnExit");
            mFnOnRefresh = m_type.GetMethod("OnRefresh");
            mFnOnDestory = m_type.GetMethod("OnDestory");
            // Every hook except OnUpdate calls Invoke directly on its cached MethodInfo, so a
            // presenter lacking that public method fails when the hook is called.
            mFnBindView = m_type.GetMethod("BindView");
        }
        /// <summary>
        /// Unity calls this each frame, giving the presenter a per-frame OnUpdate when it defines
        /// one.
        /// </summary>
        void Update()
        {
            OnUpdate();
        }
        public override void BindView()
        {
            // The presenter's BindView gets this window's GameObject as its only argument.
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
        /// <summary>
        /// No Unity OnDestroy callback is declared here, so the presenter's OnDestory runs only
        /// when this hook is called directly.
        /// </summary>
        public override void OnDestory()
        {
            mFnOnDestory.Invoke(m_presenter, null);
        }
    }
}
