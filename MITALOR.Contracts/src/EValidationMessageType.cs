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
        Error = 17,

        // Aliases: other names the code uses for the types above. An alias never gets a value of
        // its own; it is always written as "Name = DeclaredMember" and is the same type.
        NOTE = Note,                        // ValidationTypeToBrushConverter.cs, ValidationTypeToImageSourceConverter.cs
        Norm = Note,                        // ClientPageViewModel.cs
        Hint = Note,                        // ResultViewModel.cs
        WARNING = Warning,                  // ValidationTypeToBrushConverter.cs, ValidationTypeToImageSourceConverter.cs
        ERROR = Error                       // ValidationTypeToBrushConverter.cs, ValidationTypeToImageSourceConverter.cs
    }
}
