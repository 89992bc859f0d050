/*
 * Button pairs a locator string with its Focus and an optional parent element. Each call first
 * runs GoTo, which clicks any parent and switches to the Focus, and then hands the locator to
 * Action.
 */
using OpenQA.Selenium;
using System;

namespace EasyTest
{    
    public class Button : IElement
    {
        #region Constructors
        public Button(string findBy)
        {
            this.FindBy = findBy;
            this.Focus = new Focus();
        }
        public Button(string findBy, Focus focus) : this(findBy)
        {
            this.Focus = focus;
        }

        public Button(string findBy, IElement element, Focus focus) : this(findBy, focus)
        {
            this.ParentElement = element;
        }
        #endregion

        public override void Click()
        {
            GoTo();
            Action.Click(FindBy);
        }

        /// <summary>
        /// Find out if element is enabled or not        
        /// </summary>
        public bool IsDisabled()
        {
            GoTo();
            return Action.IsDisabled(FindBy);
        }
    }
}
