using System;
using OpenQA.Selenium;

namespace EasyTest
{
    public class AutoComplete : TextBox
    {
        private string AutoCompleteFindBy { get; set; }

        /// <summary>
        /// autoCompleteFindBy is the locator of the suggestion list that Set waits for after
        /// typing.
        /// </summary>
        public AutoComplete(string findBy, string autoCompleteFindBy) : base(findBy)
        {
            this.AutoCompleteFindBy = autoCompleteFindBy;
        }
        public AutoComplete(string findBy, string autoCompleteFindBy, Focus focus) : this(findBy, autoCompleteFindBy)
        {
            this.Focus = focus;
        }

        /// <summary>
        /// <para>Sets the text value on the textbox. This function automatically pressed Key.Down, Key.Enter and Key.Tab and results are based on the autocomplete box (autoCompleteFindBy) that was passed into the constructor.</para>
        /// <para>This function expects that there will be a default item to choose based on what was typed.</para>
        /// </summary>
        /// <param name="text">The text to type in.</param>
        public void Set(string text)
        {
            // This Set hides TextBox.Set, so it clears the field first as TextBox.Set does.
            this.Focus.Go();
            Action.Clear(this.FindBy);
            // Action.Set sends Tab after every call, so each key below is followed by a Tab as
            // well.
            Action.Set(this.FindBy, text);
            // Waits up to about 5 seconds for the suggestion list; if it never shows, the keys are
            // still sent.
            Action.WaitFor(this.AutoCompleteFindBy, 5);
            Action.Set(this.FindBy, Keys.Down); //Ensure that default item in autocomplete box is selected
            Action.Set(this.FindBy, Keys.Enter);
            Action.Set(this.FindBy, Keys.Tab); //Ensure that entry last entered into autocomplete box is selected            
        }
    }
}
