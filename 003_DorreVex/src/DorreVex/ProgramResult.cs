/*
 * Carries one DUT's programming outcome: its number, pass or fail flag and software bin, all set
 * by the constructor and changeable through the properties.
 */
namespace DorreVex
{
    public class ProgramResult
    {
        private int _dut;
        private bool _result;
        private int _swBin;

        public int Dut { get { return _dut; } set { _dut = value; } }
        public bool Result { get { return _result; } set { _result = value; } }
        public int SWBin { get { return _swBin; } set { _swBin = value; } }

        public ProgramResult(int dut, bool result,int swBin)
        {
            _dut = dut;
            _result = result;
            _swBin = swBin;
        }
    }

}
