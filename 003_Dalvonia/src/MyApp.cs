/*
 * Alternate wx application entry. It registers the XML and image handlers and takes the
 * executable's directory from the first command-line argument. It then tries to load the XRC
 * resource named after the product, or after the branded name when branding is on. On failure it
 * shows a modal message; on success it unloads the file again. Both paths return false from
 * OnInit.
 */
using System;
using WX;

using WX.Xml;


namespace Dalvonia
{
    class MyApp : WX.App
    {
        string sXRCFilePath;

        [STAThread]
        static void Main2(string[] args)
        {
            MyApp aChild = new MyApp();
            aChild.Run();
            string vchold = "Assem";
            wxString tocheck = wxString.SafeNew (vchold);
        }

        public override bool OnInit()
        {
            
            XmlResource.Get().InitAllHandlers();
            Image.InitAllHandlers();


            // GetCommandLineArgs()[0] is the program path, so its directory is the base under
            // which Res is looked up.
            string str = System.Environment.GetCommandLineArgs()[0];
            Console.WriteLine("FullPath of Current assembly = " + str);
            string executeDIR = System.IO.Path.GetDirectoryName(str);
            Console.WriteLine("Executing directory  = " + executeDIR);

            Console.WriteLine("Initialize Settings....");
            Settings sSettings = Settings.GetInstance();
            string sProdName = "Dalvonia";
            if (sSettings._brandingVars.IsBranded)
                sProdName = sSettings._brandingVars.ProductName;
            string m_sXRCName = sProdName + ".xrc";


            // Example: an executeDIR of "C:\App" with the product "Dalvonia" gives
            // "C:\App\Res\Dalvonia.xrc".
            string sResPath = System.IO.Path.Combine(executeDIR, System.IO.Path.Combine("Res", m_sXRCName));
            Console.WriteLine("***************************************************************************");
            Console.WriteLine("Try to Load GUI Resources from  = " + sResPath);
            sXRCFilePath = sResPath;
            if (!XmlResource.Get().Load(sResPath))
            {
                Console.WriteLine("***************************************************************************");
                Console.WriteLine("Couldn't load GUI Resources : {0} ==> Show Dialog", sResPath);
                MessageDialog.ShowModal("Couldn't load GUI resources : " + sResPath, "Dalvonia", WindowStyles.wxSTAY_ON_TOP);
                return false;

            }
            else
            {
                XmlResource.Get().Unload(sResPath);
                return false;
            }

        }
    }

}
