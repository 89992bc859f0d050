using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;

namespace EasyTest
{
    public class IElement
    {
        public string FindBy { get; set; }
        public Focus Focus { get; set; }
        public IElement ParentElement { get; set; }

        /// <summary>
        /// Return inner text of element
        /// </summary>
        /// <returns></returns>
        public string GetText()
        {
            GoTo();
            return Action.GetText(FindBy);
        }
        /// <summary>
        /// Returns the value for text box like elements
        /// </summary>
        /// <returns></returns>
        public string GetValue()
        {
            GoTo();
            return Action.GetValue(FindBy);
        }

        public virtual void Click()
        {
            GoTo();
            Action.Click(FindBy);
        }
        public virtual void DoubleClick()
        {
            GoTo();
            Action.DoubleClick(FindBy);
        }
        /// <summary>
        /// Goes to the IFocus specified in the IElement definition. If no IFocus is available then it navigates to the parent element etc.
        /// </summary>
        public void GoTo()
        {
            // The parent is clicked before the focus check, for example to open a menu that holds
            // this element, so the click runs every time GoTo is called.
            if(ParentElement != null)
                ParentElement.Click();
                            
            // The non-short-circuit & still runs the comparison when Focus is null, but Go is only
            // called for a non-null focus that is not already active.
            if (this.Focus != null & this.Focus != Browser.ActiveFocus)
                this.Focus.Go();            
        }

        /// <summary>
        /// Find out if an element is located on the page.
        /// </summary>        
        public virtual bool Exist()
        {
            GoTo();
            return Action.Exist(FindBy);
        }

        /// <summary>
        /// Verifies that an element exists. If it does not then a exception will be thrown.
        /// </summary>        
        public virtual void VerifyExist()
        {
            VerifyExist("");
        }
        public void VerifyExist(string message)
        {
            GoTo();
            Action.Verify.Exists(FindBy, this.Focus, message);
        }
        /// <summary>
        /// Verifies that an element doesn't exists. If it does then a exception will be thrown.
        /// </summary>        
        public virtual void VerifyNotExist()
        {
            VerifyNotExist("");
        }
        public void VerifyNotExist(string message)
        {
            GoTo();
            Action.Verify.NotExists(FindBy, this.Focus, message);
        }

        /// <summary>
        /// Verifies that the value for an element is equal to what you expect it to be.
        /// </summary>
        /// <param name="value"></param>
        public void VerifyValue(string value)
        {
            VerifyValue(value, "");
        }
        public void VerifyValue(string value, string errorMessage)
        {
            GoTo();
            Action.Verify.Value(FindBy, value, this.Focus, errorMessage);
        }

        public void VerifyValue(IElement element)
        {
            // The other element's value is read first, and its own GoTo may change the active
            // focus before this element's GoTo runs.
            VerifyValue(element.GetValue(), "");
        }

        /// <summary>
        /// Verifies that the text for an element is equal to what you expect it to be.
        /// </summary>
        /// <param name="expectedValue"></param>
        public void VerifyText(string expectedValue)
        {
            VerifyText(expectedValue, "");
        }
        public void VerifyText(string expectedValue, string errorMessage)
        {
            GoTo();
            Action.Verify.Text(FindBy, expectedValue, this.Focus, errorMessage);
        }
        /// <summary>
        /// Verifies that this element is enabled (Not Disabled).
        /// </summary>
        public void VerifyEnabled()
        {
            GoTo();
            Action.Verify.Enabled(FindBy);
        }
        /// <summary>
        /// Verifies that this element is disabled (Not Enabled).
        /// </summary>
        public void VerifyDisabled()
        {
            GoTo();
            Action.Verify.Disabled(FindBy);
        }

        public void VerifyReadOnly()
        {
            GoTo();
            Action.Verify.Readonly(FindBy);
        }
        /// <summary>
        /// Waits for this element to become visable on the document.
        /// </summary>
        /// <param name="seconds"></param>
        public void WaitFor(int seconds)
        {
            // Unlike the other members, this does not call GoTo, so the right focus must already
            // be active.
            Action.WaitFor(FindBy, seconds);
        }
    }
}
