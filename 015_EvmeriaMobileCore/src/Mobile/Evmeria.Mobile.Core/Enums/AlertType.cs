/*
 * Alert kinds numbered zero to six, plus aliases that reuse those numbers.
 */
namespace Evmeria.Mobile.Core.Enums;

public enum AlertType
{
    None = 0,

    Successful = 1,

    Information = 2,

    Warning = 3,

    Error = 4,

    Question = 5,

    Alternative = 6,
    /// <summary>
    /// Aliases equal their targets, so Confirm and Question cannot both appear as cases in one
    /// switch.
    /// </summary>
    Success = Successful,
    Info = Information,
    NOTICE = Information,
    Basic = Information,
    YesNo = Question,
    Confirmation = Question,
    ConfirmationQuestion = Question,
    Confirm = Question,
    OkAndCancelButtons = Question,
    OkCancel = Question,
    Action = Question,
    Two = Alternative,
    LeftRightButtons = Alternative
}
