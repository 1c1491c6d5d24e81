/*
 * Loads and saves system settings as XML under the name System.xml. The nested SystemParamater
 * class holds the port, speed, protocol, data bit and parity, stop bit and read options, plus the
 * EqNameList strings, with field defaults used when nothing is loaded. The SystemXML constructor
 * first installs those defaults, then replaces them with whatever Common.XMLRead returns. Write
 * passes the current Parameter object to Common.XMLWrite under the same name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PELRETO
{
    public class SystemXML
    {
        private const string SYSTEM_XML = "System.xml";

        [Serializable()]
        public class SystemParamater
        {
            public int CommNo = 0;
            public int ValueRead = 0;
            public int MaxConnect = 1;
            public string CommPort = "COM1";
            public string CommSpeed = "9600";
            public string CommProtocol = "Shinko";
            public string CommDatabitParity = "7 even";
            public string CommStopbit = "1";
            public bool AllPortCheck = true;
            public List<string> EqNameList;

            /// <summary>
            /// XML serialization needs a parameterless constructor. Both constructors create an
            /// empty EqNameList, so the list is not null after construction.
            /// </summary>
            public SystemParamater()
            {
                EqNameList = new List<string>();
            }

            public SystemParamater(int nMaxConnections, string szCommPort, string szCommProtocol, int szCommNo, string szCommSpeed, string szCommDatabitParity, string szCommStopbit, int nSettingValueReading, bool nAllPortCheck)
            {
                MaxConnect = nMaxConnections;
                CommPort = szCommPort;
                CommProtocol = szCommProtocol;
                CommNo = szCommNo;
                CommSpeed = szCommSpeed;
                CommDatabitParity = szCommDatabitParity;
                CommStopbit = szCommStopbit;
                ValueRead = nSettingValueReading;
                AllPortCheck = nAllPortCheck;
                EqNameList = new List<string>();
            }
        }

        SystemParamater _Parameter = null;

        public SystemParamater Parameter { get { return _Parameter; } }

        public bool bInitSystemFileFlag = false;

        //コンストラクタ
        public SystemXML()
        {
            _Parameter = new SystemParamater();

            SystemParamater par = (SystemParamater)Common.XMLRead(SYSTEM_XML, typeof(SystemParamater));
            // On a null result the defaults stay in place and bInitSystemFileFlag records that
            // stored settings were not used.
            if (par != null)
            {
                _Parameter = par;
            }
            else
            {
                bInitSystemFileFlag = true;
            }
        }

        //保存
        public bool Write()
        {
            return Common.XMLWrite(SYSTEM_XML, _Parameter);
        }
    }
}
