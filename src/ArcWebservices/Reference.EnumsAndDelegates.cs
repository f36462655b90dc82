namespace ArchivingAddin.ArcWebservices {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://zenrilix.com/message-archiving")]
    public enum SimpleSearchQualifierType {
        
        /// <remarks/>
        exact,
        
        /// <remarks/>
        any,
        
        /// <remarks/>
        all,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://zenrilix.com/message-archiving")]
    public enum BodyType {
        
        /// <remarks/>
        html,
        
        /// <remarks/>
        plain,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://zenrilix.com/message-archiving")]
    public enum OutlookMessageType {
        
        /// <remarks/>
        HTML,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("plain text")]
        plaintext,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ListMailCompletedEventHandler(object sender, ListMailCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetMessageCompletedEventHandler(object sender, GetMessageCompletedEventArgs e);
}
