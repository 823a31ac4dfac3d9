// The start: does the host's part and no more. It reads the request JSON file named on the command
// line, hands it to PosProc.General as a loosely typed object and prints what comes back.
using CommonService.PubData;
using LordaRo.Proc;
using Newtonsoft.Json;
using System;
using System.IO;

namespace LordaRo.Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            object reqObj = JsonConvert.DeserializeObject(File.ReadAllText(args[0]));
            object resObj;
            MsgInfo msgInfo;
            bool ret = PosProc.General(reqObj, out resObj, out msgInfo);
            Console.WriteLine(JsonConvert.SerializeObject(new { ret, resObj, msgInfo }, Formatting.Indented));
        }
    }
}
