using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace SonicBloom.Koreo.Demos
{
	// This script listens for an "event" on the Timeline. When the event is triggered,
	// it flags the level generator so the current beat is recorded.
	[RequireComponent(typeof(Rigidbody))]
	[AddComponentMenu("Koreographer/Demos/Musical Impulse")]
	public class MusicalImpulse : MonoBehaviour
	{
		// Represents an ID for a single event on the Timeline to listen for.
		[EventID]
		public string eventID;

        private StreamWriter writer;
        private StreamReader reader;

        // Upon being loaded, this script should register its method with one specified Event. Each call specifies:
        // - The name of the Event on the Timeline to listen for.
        // - The method to call when the Event is encountered during playback.
        //
        // In addition, all Events for a single Event ID may not share the same method, and the function must match the
        // format: void function(KoreographyEvent arg0). See KoreographyEventCallback for more information.
        void Start()
		{
			// Register for the Event!
			Koreographer.Instance.RegisterForEvents(eventID, AddImpulse);
        }

		// It's good practice to clean up. This method makes sure that the KoreographyEventCallback passed to
		// RegisterForEvents (above) is cleaned up once the callback function is no longer required.
		void OnDestroy()
		{
			// Make sure we still have a Koreographer instance to unregister from. This is to prevent errors when
			// closing a Scene containing these listeners.
			if (Koreographer.Instance != null)
			{
				Koreographer.Instance.UnregisterForAllEvents(this);
			}
		}

        /// <summary>
        /// This only raises the static flag, which Generator reads at its next 0.3 s sample.
        /// Several beats inside one sample therefore count as one.
        /// </summary>
        void AddImpulse(KoreographyEvent evt)
        {
            print(transform.localPosition);
            Generator.Generate = true;
        }

         void OnDisable()
        {
        }

        /// <summary>
        /// Deletes mytxt.txt under Application.dataPath before writing, so the file always ends up
        /// holding only this message plus a line break.
        /// </summary>
        public void WriteIntoTxt(string message)
        {

            FileInfo fs = new FileInfo(Application.dataPath + "/" + "mytxt.txt");

            if (fs.Exists)
            {
                fs.Delete();
                fs.Refresh();
            }
            if (!fs.Exists)
            {

                writer = fs.CreateText();
            }
            else

            {

                writer = fs.AppendText();
            }
            writer.WriteLine(message);
            writer.Flush();
            //释放内存
            writer.Dispose();
            writer.Close();

        }

        #region 读取txt方法
        /// <summary>
        /// Reads mytxt.txt as UTF-8 and joins all lines with no separator, so records split across
        /// lines still form one string. StreamReader throws if the file is missing.
        /// </summary>
        public string ReadOutTxt()
        {
            string path = Application.dataPath + "/" + "mytxt.txt";
            string outString = string.Empty;
            reader = new StreamReader(path, Encoding.UTF8);
            string lineString = string.Empty;
            while ((lineString = reader.ReadLine()) != null)
            {
                outString += lineString;
            }
            reader.Dispose();
            reader.Close();
            return outString;
        }

        /// <summary>
        /// Turns "{0_1.2}{1_3.4}" into "0_1.2" and "1_3.4": "}{" becomes the separator and the
        /// remaining braces are stripped. An empty message yields one empty entry.
        /// </summary>
        public List<string> stringToList(string message)
        {
            List<string> strList = new List<string>();
            var strA = message.Replace("}{", "|").Replace("}", "").Replace("{", "").Split(new char[] { '|' });

            for (int i = 0; i < strA.Length; i++)
            {
                if (strA[i] != null)
                {
                    strList.Add(strA[i]);
                }
            }

            return strList;
        }
        #endregion
    }
}
