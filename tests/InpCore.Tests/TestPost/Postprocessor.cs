/*
 * A test plug-in that appends the name of each handler the host calls to Calls, in call order, and
 * writes a small NC program through TNCFile. OnStartProject opens the file and writes "%", each
 * OnGoto adds a G1 line with the end point, and OnFinishProject writes "M30". fNC stays null until
 * OnStartProject runs, so OnGoto and OnFinishProject depend on the host calling it first.
 */
using System.Collections.Generic;

namespace PritaRex.SCPostprocessor
{
    /// <summary>
    /// Test plug-in: records the handlers the host calls and writes an NC program to NCFileName
    /// through TNCFile.
    /// </summary>
    public class Postprocessor : TPostprocessor
    {
        public List<string> Calls = new List<string>();
        public string NCFileName = "test.nc";
        private TNCFile fNC;

        public override void OnStartProject(ICLDProject prj)
        {
            Calls.Add("StartProject");
            fNC = new TNCFile(NCFileName);
            fNC.WriteLine("%");
        }

        public override void OnBeforeCommandHandle(ICLDCommand cmd, CLDArray cld) { Calls.Add("BeforeCommand"); }
        public override void OnAfterCommandHandle(ICLDCommand cmd, CLDArray cld) { Calls.Add("AfterCommand"); }
        public override void OnBeforeMovement(ICLDMotionCommand cmd, CLDArray cld) { Calls.Add("BeforeMovement"); }
        public override void OnAfterMovement(ICLDMotionCommand cmd, CLDArray cld) { Calls.Add("AfterMovement"); }

        public override void OnGoto(ICLDGotoCommand cmd, CLDArray cld)
        {
            Calls.Add("Goto");
            // The coordinates are joined with the default string conversion of EP's X, Y and Z,
            // with no number formatting applied.
            fNC.WriteLine("G1 X" + cmd.EP.X + " Y" + cmd.EP.Y + " Z" + cmd.EP.Z);
        }

        public override void OnFinishProject(ICLDProject prj)
        {
            Calls.Add("FinishProject");
            fNC.WriteLine("M30");
        }
    }
}
