// Stand-in for the Amyuni PDF Creator control: the enums, delegates and event arguments that
// the program uses, written from its calls alone.
using System;

namespace Amyuni.PDFCreator
{
    public enum IacObjectType
    {
        acText,
        acRectangle,
        iacField,
        iacFiller,
        iacCheckBox,
        iacTextArt
    }

    public enum IacAttributeType
    {
        acLogical,
        acText,
        iacAttrString,
        iacAttrBool
    }

    public enum IacHorzAlign
    {
        iacLeftAlign = 0,
        iacCenter = 1,
        iacRightAlign = 2
    }

    public enum IacReportState
    {
        iacReportBrowse
    }

    public enum IacCommandTool
    {
        iacToolSendToBack,
        iacToolCut,
        iacToolCopyClipboard
    }

    public enum IacFileSaveOption
    {
        iacSaveNormal
    }

    public class IacEventArgs : EventArgs
    {
        public IacObject acObject { get; set; }
    }

    public class IacKeyboardEventArgs : EventArgs
    {
        internal IacKeyboardEventArgs(int key)
        {
            this.key = key;
        }

        // The key code, as System.Windows.Forms.Keys without modifiers: 9 for Tab.
        public int key { get; private set; }
    }

    public class IacEventArgsProcessingProgress : EventArgs
    {
        internal IacEventArgsProcessingProgress(int totalSteps, int currentStep)
        {
            TotalSteps = totalSteps;
            CurrentStep = currentStep;
        }

        public int TotalSteps { get; private set; }
        public int CurrentStep { get; private set; }
    }

    // For the delegates that answer an int, a handler's 0 means "don't do your own handling".
    public delegate void OnFireObjectTextChangeDelegate(object sender, IacEventArgs e);
    public delegate int OnFireActivateObjectDelegate(object sender, IacEventArgs e);
    public delegate int OnFireContextSensitiveMenu2Delegate(object sender, IacEventArgs e);
    public delegate int OnFireMouseDownDelegate(object sender, IacEventArgs e);
    public delegate int OnFireMouseMoveDelegate(object sender, IacEventArgs e);
    public delegate int OnFireProcessingProgressDelegate(object sender, IacEventArgsProcessingProgress e);
    public delegate int OnFireKeyDownDelegate(object sender, IacKeyboardEventArgs e);
    public delegate void OnFireRefreshDelegate(object sender, EventArgs e);
}
