/*
 * Base WinForms user control holding per-screen state for derived controls: the caller dialog, a
 * preset, PDF and video help indices, a child-window delegate and an open modal dialog. Every
 * field starts as Undefined, null or false until a derived control sets it. The empty virtual
 * hooks for activation and data population are left for subclasses to override, and callers read
 * the state through the getters.
 */
using Braletra.Core;
using Braletra.Core.CustomControls;
using System;
using System.Resources;
using System.Windows.Forms;
namespace Braletra.Six2Eight.UserControls
{
    public class CustomUserControl : UserControl
    {
        public CustomUserControl() : base()
        {
        
        }
        
        #region Variables

        protected CustomUserControls _callerDialog = CustomUserControls.Undefined;
        protected PresetDefinition _presetDefinition = PresetDefinition.Undefined;
        protected HelpIndex _helpPDFIndex = HelpIndex.Undefined;
        protected HelpIndex _helpVideoIndex = HelpIndex.Undefined;
        protected CallChildWindowDelegate _childWndDelegate;
        protected bool _modalDialogShown = false;
        protected Form _modalDialog = null;

        #endregion

        #region Methods

        public virtual void Activate()
        {
        
        }

        public virtual void SetPreset(PresetDefinition preset)
        {
            _presetDefinition = preset;
        }
        public virtual PresetDefinition GetPreset()
        {
            return _presetDefinition;
        }

        /// <summary>
        /// Reports only the flag; whether _modalDialog is still set is not checked here.
        /// </summary>
        public virtual Boolean HasControlModalDialogsOpen()
        {
            return _modalDialogShown;
        }

        public virtual Boolean CloseModalDialog()
        {
            // Both the flag and the reference must be set; otherwise nothing is closed and false
            // is returned. Neither field is reset after Close.
            if (this._modalDialogShown && this._modalDialog != null)
            {
                this._modalDialog.Close();
                return true;
            }
            else
            {
                return false;
            }
        }

        public virtual void PopulateData()
        {
        
        }

        public virtual void DePopulateData()
        {
        
        }

        public CustomUserControls GetCallerDialog()
        {
            return this._callerDialog;
        }

        public HelpIndex GetPdfHelpIndex()
        {
            return _helpPDFIndex;
        }
        public HelpIndex GetVideoHelpIndex()
        {
            return _helpVideoIndex;
        }
        public virtual void LocalizeControls()
        {
            Braletra.Six2Eight.LocalizationHelper.LocalizeControls(this);
        }

        #endregion
    }
}
