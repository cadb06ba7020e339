/// <summary>
/// 付费确认框（PayConfirmDialog）的回调
/// </summary>
public interface OnConfirmPaymentListener
{
    /// <summary>
    /// PayTools.GoToStore opens the store on confirm and does nothing on cancel.
    /// </summary>
    void OnConfirm();
    void OnCancel();
}
