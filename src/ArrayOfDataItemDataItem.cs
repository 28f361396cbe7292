using System;
using System.Xml.Serialization;
using System.Xml.Schema;

[Serializable]
[XmlType(AnonymousType = true)]
[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
public class ArrayOfDataItemDataItem
{
    private string nameField;
    private string typeField;
    private string sizeField;
    private string createdField;
    private string createduserField;
    private string modifiedField;
    private string modifieduserField;
    private string previousmodifiedField;
    private string previousmodifieduserField;

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string name
    {
        get { return this.nameField; }
        set { this.nameField = value; }
    }

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string type
    {
        get { return this.typeField; }
        set { this.typeField = value; }
    }

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string size
    {
        get { return this.sizeField; }
        set { this.sizeField = value; }
    }

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string created
    {
        get { return this.createdField; }
        set { this.createdField = value; }
    }

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string createduser
    {
        get { return this.createduserField; }
        set { this.createduserField = value; }
    }

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string modified
    {
        get { return this.modifiedField; }
        set { this.modifiedField = value; }
    }

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string modifieduser
    {
        get { return this.modifieduserField; }
        set { this.modifieduserField = value; }
    }

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string previousmodified
    {
        get { return this.previousmodifiedField; }
        set { this.previousmodifiedField = value; }
    }

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string previousmodifieduser
    {
        get { return this.previousmodifieduserField; }
        set { this.previousmodifieduserField = value; }
    }
}
