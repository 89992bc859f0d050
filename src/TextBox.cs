/*
 * TextBox reads, clears and types into a field found by its locator within a Focus, passing each
 * operation on to Action. Value, Clear and Set call Focus.Go directly. The verify and presence
 * methods go through GoTo instead, which also clicks any parent element and skips the switch when
 * the Focus is already Browser.ActiveFocus.
 */
using System;

namespace EasyTest
{
    public class TextBox : IElement
    {        
        #region Constructors                
        public TextBox(string findBy)
        {
            this.FindBy = findBy;
            this.Focus = new Focus();
        }
        public TextBox(string findBy, Focus focus) : this(findBy)
        {
            this.Focus = focus;
        }
        #endregion

        public string Value()
        {
            this.Focus.Go();
            return Action.GetValue(FindBy);
        }

        public void Clear()
        {
            this.Focus.Go();
            Action.Clear(FindBy);
        }

        /// <summary>
        /// Clearing first makes Set replace the field's contents, since Action.Set only adds text
        /// and then presses Tab.
        /// </summary>
        public void Set(string text)
        {
            this.Focus.Go();
            Action.Clear(FindBy);
            Action.Set(FindBy, text);
        }

        public void VerifyValue(string expectedValue)
        {
            VerifyValue(expectedValue, "");
        }
        public void VerifyValue(string expectedValue, string errorMessage)
        {
            GoTo();
            Action.Verify.Value(FindBy, expectedValue, Focus, errorMessage);
        }

        public void VerifyDisplayed(string message)
        {
            GoTo();
            Action.Verify.IsDisplayed(FindBy, Focus, message);
        }

        public void VerifyDisplayed()
        {
            VerifyDisplayed("");
        }

        public bool Exist()
        {
            GoTo();
            return Action.Exist(FindBy);
        }

        public bool Displayed()
        {
            GoTo();
            return Action.IsDisplayed(FindBy);
        }



    }
}
