/*
 * Read-only validation message with an ID, a type and the text.
 */
using System;

namespace MITALOR.Contracts
{
    public interface IValidationMessage
    {
        /// <summary>
        /// The ID is a plain int, not an EValidationMessageID.
        /// </summary>
        int ID { get; }
        EValidationMessageType Type { get; }
        string Message { get; }
    }
}
