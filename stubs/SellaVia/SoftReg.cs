// Stand-in for the SellaVia framework: the licence check (SellaVia.SoftReg). It stands for the
// licence server and always refuses: no licence is valid, none is left, none is stored.
namespace SellaVia.SoftReg
{
    public interface IHDSoftReg
    {
        bool IsOk { get; }

        int RemainingTerm { get; }

        bool CheckFromSettings();
    }

    public static class SRFactory
    {
        public static IHDSoftReg SoftReg(string productId, string key)
        {
            return new Refusal();
        }

        private class Refusal : IHDSoftReg
        {
            public bool IsOk => false;

            public int RemainingTerm => 0;

            public bool CheckFromSettings() => false;
        }
    }
}
