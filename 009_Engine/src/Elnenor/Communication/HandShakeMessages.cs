using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace Elnenor.Communication
{
    /// <summary>
    /// The type of a message sent with an info header: the client's handshake request, or data.
    /// </summary>
    public enum HandShakeMessageType
    {
        /// <summary>
        /// These values are written into the info header as decimal text, so changing a number
        /// changes what goes on the wire.
        /// </summary>
        DataMessage = 0,
        ClientRequest = 1,
    }

    /// <summary>
    /// Server handshake message.
    /// </summary>
    [Serializable]
    public class ServerHandshakeParams : IXmlSerializable
    {
        /// <summary>
        /// Serialized as the single attribute AuthenticationRequired, written with bool.ToString so
        /// that bool.Parse reads it back.
        /// </summary>
        private bool m_AuthenticationRequired;

        /// <summary>
        /// Gets a value indicating whether [authentication required].
        /// </summary>
        public bool AuthenticationRequired
        {
            get
            {
                return m_AuthenticationRequired;
            }

            private set
            {
                m_AuthenticationRequired = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerHandshakeParams"/> class.
        /// </summary>
        public ServerHandshakeParams()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerHandshakeParams"/> class.
        /// </summary>
        /// <param name="autRequired">if set to <c>true</c> if authentication is required.</param>
        public ServerHandshakeParams(bool autRequired)
        {
            AuthenticationRequired = autRequired;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            // IXmlSerializable expects null here; no schema is provided.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // A missing attribute gives null, which makes bool.Parse throw; any text other than
            // True or False, case ignored, throws as well.
            AuthenticationRequired = bool.Parse(reader.GetAttribute("AuthenticationRequired"));
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("AuthenticationRequired", AuthenticationRequired.ToString());
        }
        #endregion
    }

    /// <summary>
    /// Client handshake message.
    /// </summary>
    [Serializable]
    public class ClientHandShakeParams : IXmlSerializable
    {
        /// <summary>
        /// Carries the user name and password of the client's first message as two XML attributes.
        /// </summary>
        private string m_User;

        private string m_Password;

        /// <summary>
        /// Gets the username.
        /// </summary>
        public string UserName
        {
            get
            {
                return m_User;
            }

            private set
            {
                m_User = value;
            }
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        public string Password
        {
            get
            {
                return m_Password;
            }

            private set
            {
                m_Password = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHandShakeParams"/> class.
        /// </summary>
        public ClientHandShakeParams()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHandShakeParams"/> class.
        /// </summary>
        /// <param name="user">The user name.</param>
        /// <param name="pass">The pass.</param>
        public ClientHandShakeParams(string user, string pass)
        {
            UserName = user;
            Password = pass;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // A missing attribute leaves the value null instead of throwing.
            UserName = reader.GetAttribute("UserName");
            Password = reader.GetAttribute("Password");
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("UserName", UserName);
            writer.WriteAttributeString("Password", Password);
        }
        #endregion
    }

    /// <summary>
    /// Server handshake message.
    /// </summary>
    [Serializable]
    public class ServerHandshakeResult : IXmlSerializable
    {
        /// <summary>
        /// The reply to the client request. The UDP client reads only ClientAccepted, to complete
        /// the connection or close it.
        /// </summary>
        private bool m_ClientAccepted;

        private int m_ErrorCode;

        private string m_Message;

        /// <summary>
        /// Gets whether [client accepted] [the specified client].
        /// </summary>
        public bool ClientAccepted
        {
            get
            {
                return m_ClientAccepted;
            }

            private set
            {
                m_ClientAccepted = value;
            }
        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                return m_ErrorCode;
            }

            private set
            {
                m_ErrorCode = value;
            }
        }

        /// <summary>
        /// Gets the reason message for the reject case.
        /// </summary>
        public string Message
        {
            get
            {
                return m_Message;
            }

            private set
            {
                m_Message = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerHandshakeResult"/> class.
        /// </summary>
        public ServerHandshakeResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerHandshakeResult"/> class.
        /// </summary>
        /// <param name="accepted">if set to <c>true</c> accepted.</param>
        /// <param name="errCode">The error code.</param>
        /// <param name="msg">The message.</param>
        public ServerHandshakeResult(bool accepted, int errCode, string msg)
        {
            ClientAccepted = accepted;
            ErrorCode = errCode;
            Message = msg;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // bool.Parse and int.Parse throw on a missing or malformed attribute, while a missing
            // Message just gives null.
            ClientAccepted = bool.Parse(reader.GetAttribute("ClientAccepted"));
            ErrorCode = int.Parse(reader.GetAttribute("ErrorCode"));
            Message = reader.GetAttribute("Message");
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("ClientAccepted", ClientAccepted.ToString());
            writer.WriteAttributeString("ErrorCode", ErrorCode.ToString());
            writer.WriteAttributeString("Message", Message);
        }
        #endregion
    }
}
