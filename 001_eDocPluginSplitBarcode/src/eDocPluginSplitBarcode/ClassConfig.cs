/*
 * Reads compression settings out of a processor's loaded profile (Profile) and reads or writes
 * typed configuration values through XML (ElementRW). An ElementRW works in one of two modes fixed
 * by its constructor. Built with an element, it reads child elements or attributes. Built with a
 * writer, it emits child elements inside an optional wrapper element that Dispose closes. Typed
 * getters go through GetString and return the caller's default when the text is missing or does
 * not parse. Floats, doubles, PointF values, rectangles and dates use the invariant culture, so
 * what the Write methods emit parses back.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace eDocPluginSplitBarcode
{
	/// <summary>
	/// Holds whether a profile turns on PDF compression and which compressor profile it names.
	/// </summary>
	public class Profile
    {
        public bool IsCompress { get; set; }
        public string CompressProfile { get; set; }

        public Profile(bool isCompress, string compressProfile)
        {
            IsCompress = isCompress;
            CompressProfile = compressProfile;
        }

        /// <summary>
        /// Loads the named profile into the shared processor, then reads its "is-compress" and
        /// "profile-compress" ApplicationData entries. A missing profile-compress keeps the
        /// built-in fallback name. Holding the lock means callers that also lock this processor
        /// cannot slip a different LoadProfile between the load and the reads.
        /// </summary>
        public Profile(ref SBCComponent.SBCProcessor processor, string profile)
        {
            lock (processor)
            {
                processor.LoadProfile(profile);

                bool isCompress = false;
                if (processor.ApplicationData.ContainsKey("is-compress"))
                {
                    try
                    {
                        // Lowercased before comparing, so "True" and "TRUE" count as true, while
                        // "yes" or "1" count as false.
                        isCompress = processor.ApplicationData["is-compress"].ToLower() == "true";
                    }
                    catch
                    {
                    }
                }

                string cp = "SmallestPDF - JPEG2000 & JBIG";
                if (processor.ApplicationData.ContainsKey("profile-compress"))
                {
                    try
                    {
                        cp = processor.ApplicationData["profile-compress"];
                    }
                    catch
                    {
                    }
                }

                IsCompress = isCompress;
                CompressProfile = cp;
            }
        }
    }

	public class ElementRW : IDisposable
	{
		private XmlElement el = null;
		private XmlWriter writer = null;

		public bool UseAttributes { get; set; }

        /// <summary>
        /// Name of the wrapper element opened by the writer constructor; null or empty means no
        /// wrapper was opened and Dispose writes no end element.
        /// </summary>
        string elementName = "";

		public ElementRW(XmlElement el)
		{
			this.el = el;
			UseAttributes = false;
		}

		/// <summary>
		/// The start element is written right away, so the caller must Dispose this object,
		/// typically with using, before closing the writer, or the element stays open.
		/// </summary>
		public ElementRW(XmlWriter writer, string elementName)
		{
            this.elementName = elementName;
			this.writer = writer;

			if (elementName != null && elementName != "")
			{
				writer.WriteStartElement(elementName);
			}


			UseAttributes = false;
		}

		/// <summary>
		/// With UseAttributes false it returns the InnerText of the first child element with that
		/// name; with true it reads the attribute. A missing element or attribute, or no element at
		/// all in writer mode, yields defaultValue.
		/// </summary>
		public string GetString(string colName, string defaultValue)
		{
			if (el == null)
				return defaultValue;

			if (UseAttributes)
			{
				if (el.HasAttribute(colName))
				{
					if (el.Attributes[colName] != null)
						return el.Attributes[colName].Value;
				}
				return defaultValue;
			}
			else
			{
				if (el[colName] == null)
					return defaultValue;

				return el[colName].InnerText;
			}
		}

		public string GetString(string colName)
		{
			return GetString(colName, "");
		}


		/// <summary>
		/// bool.TryParse accepts "true" or "false" in any case; anything else, including the empty
		/// string returned for a missing value, gives defaultValue.
		/// </summary>
		public bool GetBool(string colName, bool defaultValue)
		{
			bool val = false;
			bool ret = bool.TryParse(GetString(colName), out val);

			if (!ret)
				val = defaultValue;

			return val;
		}

		public bool GetBool(string colName)
		{
			return GetBool(colName, false);
		}

		public int GetInt32(string colName, int defaultValue)
		{
			int val = 0;

			// Unlike the float and double getters, this parses with the current culture and plain
			// integer style, so "12.5" fails and gives defaultValue.
			bool ret = int.TryParse(GetString(colName), out val);

			if (!ret)
				val = defaultValue;

			return val;
		}

		public int GetInt32(string colName)
		{
			return GetInt32(colName, 0);
		}

		public float GetFloat(string colName, float defaultValue)
		{
			float val = 0f;

			// NumberStyles.Any with the invariant culture accepts a dot decimal and comma group
			// separators, so "1,234.5" reads as 1234.5.
			bool ret = float.TryParse(GetString(colName), NumberStyles.Any, CultureInfo.InvariantCulture, out val);

			if (!ret)
				val = defaultValue;

			return val;
		}

		public float GetFloat(string colName)
		{
			return GetFloat(colName, 0f);
		}

		public double GetDouble(string colName, double defaultValue)
		{
			double val = 0;

			bool ret = double.TryParse(GetString(colName), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out val);

			if (!ret)
				val = defaultValue;

			return val;
		}

		public double GetDouble(string colName)
		{
			return GetDouble(colName, 0f);
		}

		public DateTime GetDate(string colName, DateTime defaultValue)
		{
			string val = GetString(colName);

			if (string.IsNullOrEmpty(val))
				return defaultValue;

			try
			{
				// Only the exact yyyy/MM/dd form that WriteDate emits is accepted; a
				// dash-separated date falls back to defaultValue.
				return DateTime.ParseExact(val, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
			}
			catch
			{
				return defaultValue;
			}
		}

		public Point GetPoint(string colName, Point defVal)
		{
			string s = GetString(colName);

			if (string.IsNullOrEmpty(s))
				return defVal;

			// Expects exactly two comma-separated parts: "3,4" gives Point(3,4), while "3" or
			// "1,2,3" returns defVal. int.Parse here uses the current culture.
			string[] ss = s.Split(new char[] { ',' });

			if (ss.Length != 2)
				return defVal;

			try
			{
				return new Point(int.Parse(ss[0]), int.Parse(ss[1]));
			}
			catch
			{
				return defVal;
			}
		}

		public PointF GetPoint(string colName, PointF defVal)
		{
			string s = GetString(colName);

			if (string.IsNullOrEmpty(s))
				return defVal;

			string[] ss = s.Split(new char[] { ',' });

			if (ss.Length != 2)
				return defVal;

			try
			{
				// Parsed invariantly to match WritePoint: "1.5,2" gives PointF(1.5, 2). Because
				// the text is split on commas first, neither part can contain a group separator.
				return new PointF(float.Parse(ss[0], CultureInfo.InvariantCulture), float.Parse(ss[1], CultureInfo.InvariantCulture));
			}
			catch
			{
				return defVal;
			}
		}

		public RectangleF GetRectangle(string colName, RectangleF defVal)
		{
			string s = GetString(colName);

			if (string.IsNullOrEmpty(s))
				return defVal;

			string[] ss = s.Split(new char[] { ',' });

			// Four parts in left, top, width, height order, as WriteRectangle writes them; any
			// other count returns defVal.
			if (ss.Length != 4)
				return defVal;

			try
			{
				return new RectangleF(float.Parse(ss[0], CultureInfo.InvariantCulture), float.Parse(ss[1], CultureInfo.InvariantCulture),
					float.Parse(ss[2], CultureInfo.InvariantCulture), float.Parse(ss[3], CultureInfo.InvariantCulture));
			}
			catch
			{
				return defVal;
			}
		}

		/// <summary>
		/// In element mode this updates a child element's text or sets or creates an attribute; in
		/// writer mode it writes a new child element. Without attributes, the child element must
		/// already exist. Attribute failures are swallowed.
		/// </summary>
		public void WriteString(string colName, string value)
		{
			if (el != null)
			{
				if (UseAttributes)
				{
					try
					{
						if (el.HasAttribute(colName))
							el.Attributes[colName].Value = value;
						else
						{
							XmlAttribute a = el.OwnerDocument.CreateAttribute(colName);
							a.Value = value;
							el.Attributes.Append(a);
						}
					}
					catch
					{
					}
				}
				else
				{
					el[colName].InnerText = value;
				}
			}
			else
			{
				writer.WriteElementString(colName, value);
			}
		}

		/// <summary>
		/// This and the other typed writers below use only the writer, so they need an ElementRW
		/// built with an XmlWriter.
		/// </summary>
		public void WriteBool(string colName, bool value)
		{
			// bool.ToString gives "True" or "False", which GetBool parses back.
			writer.WriteElementString(colName, value.ToString());
		}

		public void WriteInt32(string colName, int value)
		{
			writer.WriteElementString(colName, value.ToString());
		}

		public void WriteFloat(string colName, float value)
		{
			writer.WriteElementString(colName, value.ToString(CultureInfo.InvariantCulture));
		}

		public void WriteDouble(string colName, double value)
		{
			writer.WriteElementString(colName, value.ToString(CultureInfo.InvariantCulture));
		}

		public void WriteDate(string colName, DateTime dt)
		{
			writer.WriteElementString(colName, dt.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
		}

		public void WritePoint(string colName, PointF p)
		{
			writer.WriteElementString(colName, p.X.ToString(CultureInfo.InvariantCulture) + "," + p.Y.ToString(CultureInfo.InvariantCulture));
		}

		public void WritePoint(string colName, Point p)
		{
			writer.WriteElementString(colName, p.X.ToString(CultureInfo.InvariantCulture) + "," + p.Y.ToString(CultureInfo.InvariantCulture));
		}

		public void WriteRectangle(string colName, RectangleF r)
		{
            writer.WriteElementString(colName, r.Left.ToString(CultureInfo.InvariantCulture) + "," + r.Top.ToString(CultureInfo.InvariantCulture) +
				"," + r.Width.ToString(CultureInfo.InvariantCulture) + "," + r.Height.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Closes the wrapper element if one was opened and drops the writer reference, so a second
		/// call does nothing. The XmlWriter itself is not closed here.
		/// </summary>
		public void Dispose()
		{
			if (writer != null)
			{
				if (elementName != null && elementName != "")
				{
					writer.WriteEndElement();
				}

				writer = null;
				elementName = null;
			}
		}

		/// <summary>
		/// Indented output, with ConformanceLevel.Auto letting the writer accept either a full
		/// document or a fragment; CloseOutput closes the file when the returned writer is closed.
		/// </summary>
		public static XmlWriter CreateWriter(string filePath, bool omitXmlDecl)
		{
			XmlWriterSettings settings = new XmlWriterSettings();

			settings.Indent = true;
			settings.CloseOutput = true;
			settings.OmitXmlDeclaration = omitXmlDecl;
			settings.ConformanceLevel = ConformanceLevel.Auto;

			return XmlWriter.Create(filePath, settings);
		}

		/// <summary>
		/// Same settings as the file overload, but the output goes into the given StringBuilder.
		/// </summary>
		public static XmlWriter CreateWriter(System.Text.StringBuilder bld, bool omitXmlDecl)
		{
			XmlWriterSettings settings = new XmlWriterSettings();

			settings.Indent = true;
			settings.CloseOutput = true;
			settings.OmitXmlDeclaration = omitXmlDecl;
			settings.ConformanceLevel = ConformanceLevel.Auto;

			return XmlWriter.Create(bld, settings);
		}
	}
}
