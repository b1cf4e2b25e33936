namespace MITALOR.Contracts
{
    public enum EValidationMessageType
    {
        /// <summary>
        /// Warning and Error differ by one while Note sits far below, so code that compares or
        /// masks these numbers must keep them as they are.
        /// </summary>
        Note = 1,
        Warning = 16,
        Error = 17
    }
}
