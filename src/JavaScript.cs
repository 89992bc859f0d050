/*
 * Runs a stored JavaScript command when clicked, after moving the browser to its focus.
 */
using System;

namespace EasyTest
{
    public class JavaScript : IElement
    {
        public string JavaScriptCommand { get; set; }

        public JavaScript(string javascript)
        {
            JavaScriptCommand = javascript;
            // A default Focus is set here, so Click still calls Go unless the two-argument
            // constructor was given null.
            this.Focus = new Focus();
        }

        public JavaScript(string javaScript, Focus focus)
            : this(javaScript)
        {
            this.Focus = focus;
        }

        public override void Click() 
        {
            if (this.Focus != null)
                this.Focus.Go();
            
            Action.ExecuteJavaScript(JavaScriptCommand);
        }
    }

}
