/*
 * Serializable two-value mode enum: a web view dialog or a fast app switch share dialog.
 */
using System;

namespace NativeDialogModes
{
    [Serializable]
    public enum eModes
    {
        WEBVIEW_DIALOG_MODE,
        FAST_APP_SWITCH_SHARE_DIALOG,
    }
}
