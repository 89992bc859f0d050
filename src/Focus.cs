namespace EasyTest
{
    /// <summary>
    /// Where elements are looked for. The plain Focus is wherever the browser is now, so Go only
    /// goes to a ParentFocus when there is one.
    /// </summary>
    public class Focus
    {
        public string Name { get; set; }
        public Focus ParentFocus { get; set; }

        public virtual void Go()
        {
            Go(false);
        }

        public virtual void Go(bool isCalledByChild)
        {
            if (ParentFocus != null)
                ParentFocus.Go(isCalledByChild);
        }
    }
}
