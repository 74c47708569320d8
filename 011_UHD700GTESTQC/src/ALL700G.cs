/*
 * Global static values: a version suffix string, two status strings, and a site number starting at
 * zero.
 */
using System.Runtime;
using System.Windows.Forms;
using CyUSB;

using Utility;

struct ALL700G
{
    public static string QCVer = "-2400b";
    public static string Check_UHD;
    public static string UHD_OK;
    public static int USB_Site_No=0;
}
