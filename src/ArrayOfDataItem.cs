using System;
using System.Xml;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class ArrayOfDataItem
{

    private ArrayOfDataItemDataItem[] dataItemField;

    private string versionField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("DataItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ArrayOfDataItemDataItem[] DataItem
    {
        get
        {
            return this.dataItemField;
        }
        set
        {
            this.dataItemField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string version
    {
        get
        {
            return this.versionField;
        }
        set
        {
            this.versionField = value;
        }
    }
}
