namespace MITALOR.Contracts
{
    /// <summary>
    /// Calculation core after the approval (DIBt) of the coupler and the anchor
    /// </summary>
    public interface ICalculationDIBt : ICalculationBase
    {
    }
}
