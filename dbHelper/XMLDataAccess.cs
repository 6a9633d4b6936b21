/*
 * Wraps one XML file in the program directory, loaded once in the constructor and kept in memory
 * for reads and writes. Lookups take an XPath relative to the document and use only the first
 * matching node; a path matching nothing leaves Item(0) null and the call throws a
 * NullReferenceException. Each setter that changes a value saves the whole document back to the
 * same file at once.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

namespace dbHelper
{
    public class XMLDataAccess
    {
        //创建一个xmlDoc类
        private XmlDocument xmlDoc;
        private string xmlFileName;

        public XMLDataAccess(string fileName)
        {
            xmlDoc = new XmlDocument();
            xmlDoc.PreserveWhitespace = true;// 保证InnerText时保留空白
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            xmlDoc.XmlResolver = null;
            xmlFileName = fileName;
            try
            {
                //装载路径，把默认地址写死，写成相对路径
                //按文件名读取(XmlDocument.Load(string)把路径当作URI，Mono下会改写反斜杠)
                using (System.IO.FileStream fs = System.IO.File.OpenRead(SysEnviroment.currentDirectory + @"\" + xmlFileName))
                    xmlDoc.Load(fs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 获取指定节点的相关信息
        /// </summary>
        /// <param name="nodeName">节点的名称，相对根节点的位置</param>
        /// <returns></returns>
        public string getXmlNodeInfo(string nodeName)
        {
            // InnerText of the first match is trimmed because PreserveWhitespace keeps surrounding
            // indentation in the text.
            return xmlDoc.SelectNodes(nodeName).Item(0).InnerText.Trim();
        }
        /// <summary>
        /// 设置指定节点的值
        /// </summary>
        /// <param name="nodeName">节点相对于根的位置</param>
        /// <param name="value">要设置成的值</param>
        public void setXmlNodeInfo(string nodeName, string value)
        {
            XmlNode nodeTemp = xmlDoc.SelectNodes(nodeName).Item(0);
            nodeTemp.InnerText = value;
            // The file is rewritten on every single-node set; setXmlNodesInfo changes several
            // nodes with one save.
            xmlDoc.Save(SysEnviroment.currentDirectory + @"\" + xmlFileName);
        }

        /// <summary>
        /// 设置指定节点的值
        /// </summary>
        /// <param name="nodeNames">节点相对于根的位置</param>
        /// <param name="values">要设置成的值</param>
        public void setXmlNodesInfo(string[] nodeNames, string[] values)
        {
            // nodeNames and values are paired by index, so values needs at least as many entries;
            // a failure partway leaves earlier changes in memory but unsaved.
            for (int index = 0; index < nodeNames.Length; index++)
            {
                XmlNode nodeTemp = xmlDoc.SelectNodes(nodeNames[index]).Item(0);
                nodeTemp.InnerText = values[index];
            }
            xmlDoc.Save(SysEnviroment.currentDirectory + @"\" + xmlFileName);
        }

        /// <summary>
        /// 获取指定父节点下的节点信息
        /// </summary>
        /// <param name="parentNodeName">父节点的名字，相对根节点的位置</param>
        /// <returns></returns>
        public Hashtable getXmlNodesInfo(string parentNodeName)
        {
            // Maps each element child's name to its InnerText, skipping text, whitespace and
            // comment nodes; two children with the same name make Hashtable.Add throw.
            XmlNode parentNode = xmlDoc.SelectNodes(parentNodeName).Item(0);
            XmlNode nodeTemp;
            nodeTemp = parentNode.FirstChild;
            Hashtable hTable = new Hashtable();
            try
            {
                while (nodeTemp != null)
                {
                    if (nodeTemp.NodeType == XmlNodeType.Element)
                    {
                        hTable.Add(nodeTemp.Name, nodeTemp.InnerText);
                    }

                    nodeTemp = nodeTemp.NextSibling;
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }

            return hTable;
        }

        /// <summary>
        /// 获取指定父节点下的节点信息
        /// </summary>
        /// <param name="parentNodeName">父节点的名字，相对根节点的位置</param>
        /// <returns></returns>
        public void getXmlNodesInfo(Dictionary<string, string> dic, string parentNodeName)
        {
            // Entries go into the given dictionary; a key already present there, or a repeated
            // child name, makes Add throw.
            if (dic == null) dic = new Dictionary<string, string>();

            XmlNode parentNode = xmlDoc.SelectNodes(parentNodeName).Item(0);
            XmlNode nodeTemp;
            nodeTemp = parentNode.FirstChild;

            try
            {
                while (nodeTemp != null)
                {
                    if (nodeTemp.NodeType == XmlNodeType.Element)
                    {
                        dic.Add(nodeTemp.Name, nodeTemp.InnerText);
                    }

                    nodeTemp = nodeTemp.NextSibling;
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        /// <summary>
        /// 获取指定节点下符合条件的属性值
        /// </summary>
        /// <param name="parentNodeName">父节点名称，相对根节点的位置</param>
        /// <param name="TypeID">条件属性，条件属性名称为“TypeID”</param>
        /// <returns></returns>
        public Hashtable getXmlNodeAttributes(string parentNodeName, string TypeID)
        {
            // Each element child checked before the match must carry a TypeID attribute, since
            // GetNamedItem returns null otherwise; all attributes of the first match are copied
            // and the search stops, and no match leaves the table empty.
            XmlNode parentNode = xmlDoc.SelectNodes(parentNodeName).Item(0);
            XmlNode nodeTemp;
            nodeTemp = parentNode.FirstChild;
            Hashtable hTable = new Hashtable();
            try
            {
                while (nodeTemp != null)
                {
                    if (nodeTemp.NodeType == XmlNodeType.Element && nodeTemp.Attributes.GetNamedItem("TypeID").InnerText.Equals(TypeID))
                    {
                        for (int index = 0; index < nodeTemp.Attributes.Count; index++)
                            hTable.Add(nodeTemp.Attributes.Item(index).Name, nodeTemp.Attributes.Item(index).InnerText);
                        break;
                    }
                    nodeTemp = nodeTemp.NextSibling;
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }

            return hTable;
        }

        /// <summary>
        /// 获取指定节点下的属性集合
        /// </summary>
        /// <param name="parentNodeName">父节点名称，相对根节点的位置</param>
        /// <returns>以节点为值，属性集合为数值的Hashtable</returns>
        public Hashtable getXmlNodeAttributes(string parentNodeName)
        {
            // Maps TypeID to PrinterType for every element child; each needs both attributes, and
            // a repeated TypeID makes Add throw.
            XmlNode parentNode = xmlDoc.SelectNodes(parentNodeName).Item(0);
            XmlNode nodeTemp;
            nodeTemp = parentNode.FirstChild;
            Hashtable hTable = new Hashtable();
            try
            {
                while (nodeTemp != null)
                {
                    if (nodeTemp.NodeType == XmlNodeType.Element)
                    {
                        hTable.Add(nodeTemp.Attributes["TypeID"].Value, nodeTemp.Attributes["PrinterType"].Value);
                        string temp = nodeTemp.Attributes["LineLen"]?.Value;
                    }
                    nodeTemp = nodeTemp.NextSibling;
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }

            return hTable;
        }

        /// <summary>
        /// 设置指定节点下的属性值
        /// </summary>
        /// <param name="parentNodeName">父节点名称，相对根节点的位置</param>
        /// <param name="TypeID">条件属性，条件属性名称为“TypeID”</param>
        /// <param name="attritueName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public void setXmlNodeAttribute(string parentNodeName, string TypeID, string attritueName, string value)
        {
            // Only an attribute already present on the matching element is changed and saved; an
            // unknown attribute name or TypeID changes nothing and skips the save.
            XmlNode parentNode = xmlDoc.SelectNodes(parentNodeName).Item(0);
            XmlNode nodeTemp;
            nodeTemp = parentNode.FirstChild;

            try
            {
                while (nodeTemp != null)
                {
                    if (nodeTemp.NodeType == XmlNodeType.Element && nodeTemp.Attributes.GetNamedItem("TypeID").InnerText.Equals(TypeID))
                    {
                        for (int index = 0; index < nodeTemp.Attributes.Count; index++)
                        {
                            if (nodeTemp.Attributes.Item(index).Name.Equals(attritueName))
                            {
                                nodeTemp.Attributes.Item(index).InnerText = value;
                                //保存操作
                                xmlDoc.Save(SysEnviroment.currentDirectory + @"\" + xmlFileName);
                                break;
                            }
                        }
                        break;
                    }
                    nodeTemp = nodeTemp.NextSibling;
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }


        /// <summary>
        /// 获取汇总节点属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> getCollectionAttributes()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The path is relative to the document node, so it reaches Printer under a root
            // element named Collection; the first Printer's attributes are returned by name.
            string parentNodeName = @"Collection/Printer";
            XmlNode parentNode = xmlDoc.SelectNodes(parentNodeName).Item(0);
            for (int i = 0; i < parentNode.Attributes.Count; i++)
                dic.Add(parentNode.Attributes.Item(i).Name, parentNode.Attributes.Item(i).Value);

            return dic;
        }

        /// <summary>
        /// 设置汇总属性值
        /// </summary>
        /// <param name="keyValues"></param>
        public void setCollectionAttributes(Dictionary<string, string> keyValues)
        {
            string parentNodeName = @"Collection/Printer";
            XmlNode parentNode = xmlDoc.SelectNodes(parentNodeName).Item(0);
            

            // Each key must name an existing attribute, since GetNamedItem returns null otherwise;
            // values set before a failing key stay in memory but the save below is not reached.
            foreach (var item in keyValues)
            {
                parentNode.Attributes.GetNamedItem(item.Key).Value = item.Value;
            }

            xmlDoc.Save(SysEnviroment.currentDirectory + @"\" + xmlFileName);

        }
    }
}
