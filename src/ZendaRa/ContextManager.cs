/*
 * Keeps screens as a stack of contexts and drives each view's lifecycle: Push pauses the current
 * top before entering the new one, and Pop exits the top and resumes the one beneath. Each view is
 * found through UIManager by its context's ViewType.
 */
using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// The stack of open screens: the top one is entered or resumed, the ones below are paused.
    /// </summary>
    public class ContextManager
    {
        private Stack<BaseContext> contextStack = new Stack<BaseContext>();

        public BaseContext CurrentContext
        {
            get { return contextStack.Count > 0 ? contextStack.Peek() : null; }
        }

        public void Init()
        {
            contextStack.Clear();
        }

        public void Push(BaseContext nextContext)
        {
            if (contextStack.Count > 0)
            {
                // The old top is paused before the push, while Peek still returns it.
                GetView(contextStack.Peek()).OnPause(contextStack.Peek());
            }
            contextStack.Push(nextContext);
            GetView(nextContext).OnEnter(nextContext);
        }

        public void Pop()
        {
            // Popping an empty stack does nothing, and once the last context leaves, no view is
            // resumed.
            if (contextStack.Count > 0)
            {
                BaseContext context = contextStack.Pop();
                GetView(context).OnExit(context);
            }
            if (contextStack.Count > 0)
            {
                GetView(contextStack.Peek()).OnResume(contextStack.Peek());
            }
        }

        private BaseView GetView(BaseContext context)
        {
            return Singleton<UIManager>.Instance.GetSingleUI(context.ViewType).GetComponent<BaseView>();
        }
    }
}
