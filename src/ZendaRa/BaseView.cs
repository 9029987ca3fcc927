namespace ZendaRa
{
    /// <summary>
    /// A screen driven by the context stack.
    /// </summary>
    public class BaseView : PoolObject
    {
        /// <summary>
        /// Whether the screen wants a mask behind it; the base only keeps the flag.
        /// </summary>
        public bool useMask = true;

        public virtual void OnEnter(BaseContext context)
        {
        }

        public virtual void OnExit(BaseContext context)
        {
        }

        public virtual void OnPause(BaseContext context)
        {
        }

        public virtual void OnResume(BaseContext context)
        {
        }
    }
}
