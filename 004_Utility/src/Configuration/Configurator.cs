/*
 * Copies values between an object's int, double, string and bool properties and three targets: an
 * IPropertyService store, WinForms controls, and a second settings object. Every value is keyed as
 * "prefix.PropertyName". The bulk methods collect properties with GetProperties, call the matching
 * per-property method for each, and return false as soon as any one property could not be moved.
 * Controls are found by GetAllChildConfigControls, which maps each control's Name to the control,
 * so a control's Name must equal the key built for the property. GZip stream helpers and a
 * change-detection routine share the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Reflection;
using System.ComponentModel;

using System.Windows.Forms;

using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using System.IO;
using System.IO.Compression;

using System.Threading;

namespace Utility.Configuration
{
	public class Configurator
	{
		/// <summary>
		/// Builds the key from parentName and the property name, so prefix "Net" and property Port
		/// read "Net.Port". Returns false for a null store, a read-only property, a type other than
		/// the four supported ones, or a missing value, and in those cases leaves the property
		/// untouched.
		/// </summary>
		static public bool SettingToProperty(IPropertyService settings, string parentName, object obj, PropertyInfo pi)
		{
			if(null == settings)return false;
			if(false == pi.CanWrite)return false;
			string name = String.Format("{0}.{1}",parentName, pi.Name);
			if(pi.PropertyType == typeof(int))
			{
				int? ret = settings.GetIntValue(name);
				if(null == ret)
				{
					return false;
				}
				pi.SetValue(obj,ret.Value,null);
				return true;			
			}
			else if(pi.PropertyType == typeof(double))
			{
				double ? ret = settings.GetDoubleValue(name);
				if(null == ret)
				{
					return false;
				}
				pi.SetValue(obj,ret.Value,null);
				return true;
			
			}
			else if(pi.PropertyType == typeof(string))
			{
				string ret = settings.GetStringValue(name);
				// An empty string is treated as missing, so a stored "" never overwrites the
				// current property value.
				if(String.IsNullOrEmpty(ret))
				{
					return false;
				}
				pi.SetValue(obj,ret,null);
				return true;			
			}
			else if(pi.PropertyType == typeof(bool) )
			{
				bool ? ret = settings.GetBoolValue(name);
				if(null == ret)
				{
					return false;
				}
				pi.SetValue(obj,ret.Value,null);
				return true;	
			
			}
			return false;
		}

		/// <summary>
		/// The final return is unconditional, so a property of an unsupported type still reports
		/// true even though nothing is written. Only a null store or an unreadable property gives
		/// false.
		/// </summary>
		static public bool PropertyToSetting(IPropertyService settings, string parentName, object obj, PropertyInfo pi)
		{
			if(null == settings)return false;

			if(false == pi.CanRead)return false;
			string name = String.Format("{0}.{1}",parentName, pi.Name);
			// The value is read before the lock is taken, and each branch unboxes it to the
			// property's own type.
			object tobj = pi.GetValue(obj,null);
			// object my use Monitor for these property Set use and do not release can in the same time ,so here lock  it for 
			// wait other get resouce and write completed.
			lock(settings)
			{
				if(pi.PropertyType == typeof(int))
				{
					settings.SetIntValue(name, (int)tobj);
				
				}
				else if(pi.PropertyType == typeof(double))
				{
					settings.SetDoubleValue(name, (double)tobj);				
				}
				else if(pi.PropertyType == typeof(string))
				{
					settings.SetStringValue(name,(string)tobj);				
				}
				else if(pi.PropertyType == typeof(bool))
				{
					settings.SetBoolValue(name, (bool)tobj);				
				}
			}
			return true;
		}

		/// <summary>
		/// Looks for a TextBox under the key first and falls back to a ComboBox for int, double and
		/// string properties. A bool property needs a CheckBox. The control is assigned only when
		/// its displayed value differs from the property. Any exception is logged and reported as
		/// false.
		/// </summary>
		static public bool PropertyToControl(Dictionary<string, Control> ctrls, string parentName, object obj, PropertyInfo pi)
		{
			try
			{
				if(false == pi.CanRead)return false;
				string name;
        
				if(pi.PropertyType == typeof(int)  )
				{
					
					name = String.Format("{0}.{1}",parentName, pi.Name);
					// Both branches use the same key, so this test only decides between TextBox
					// and ComboBox handling of one control.
					if(ctrls.ContainsKey(name) && ctrls[name] is TextBox)
					{
						if( ((TextBox)ctrls[name]).Text !=  ((int)pi.GetValue(obj,null) ).ToString() )
						{
							((TextBox)ctrls[name]).Text = ((int)pi.GetValue(obj,null) ).ToString();
						}
					
						return true;
					}
					
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if( !ctrls.ContainsKey(name) || !(ctrls[name] is ComboBox ))return false;
					{
						if( ((ComboBox)ctrls[name]).Text !=  ((int)pi.GetValue(obj,null) ).ToString() )
						{
							((ComboBox)ctrls[name]).Text = ((int)pi.GetValue(obj,null) ).ToString();
						}						
						return true;
					}
				}
				else if(pi.PropertyType == typeof(double)  )
				{
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if(ctrls.ContainsKey(name) && ctrls[name] is TextBox)
					{
						// The double is formatted with ToString() in the current culture, and
						// ControlToProperty parses it back with the same culture.
						if( ((TextBox)ctrls[name]).Text !=  ((double)pi.GetValue(obj,null) ).ToString() )
						{
							((TextBox)ctrls[name]).Text = ((double)pi.GetValue(obj,null) ).ToString();
						}
					
						return true;
					}
					
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if( !ctrls.ContainsKey(name) || !(ctrls[name] is ComboBox ))return false;
					{
						if( ((ComboBox)ctrls[name]).Text !=  ((double)pi.GetValue(obj,null) ).ToString() )
						{
							((ComboBox)ctrls[name]).Text = ((double)pi.GetValue(obj,null) ).ToString();
                        
						}
						return true;
					}
				}
				else if(pi.PropertyType == typeof(bool)  )
				{
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if( !ctrls.ContainsKey(name) || !(ctrls[name] is CheckBox ))return false;
					{
						if( ((CheckBox)ctrls[name]).Checked !=  ((bool)pi.GetValue(obj,null) ))
						{
							((CheckBox)ctrls[name]).Checked = ((bool)pi.GetValue(obj,null) );
						}
						return true;
					}
				}
				else if(pi.PropertyType == typeof(string)  )
				{
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if(ctrls.ContainsKey(name) && ctrls[name] is TextBox)
					{
						if( ((TextBox)ctrls[name]).Text !=  ((string)pi.GetValue(obj,null) )  )
						{
							((TextBox)ctrls[name]).Text = ((string)pi.GetValue(obj,null) ) ;
						}
						return true;
					}
					
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if( !ctrls.ContainsKey(name) || !(ctrls[name] is ComboBox ))return false;
					{
						if( ((ComboBox)ctrls[name]).Text !=  ((string)pi.GetValue(obj,null) ) )
						{
							((ComboBox)ctrls[name]).Text = ((string)pi.GetValue(obj,null) ) ;
						}						
                    
						return true;
					}
				}
				return false;
			}
			catch(Exception ex)
			{
				Diagnoses.Logger.Log(ex);
				return false;
			}
		}

		/// <summary>
		/// Does the same as the overload above, and also attaches the property's Description text
		/// as a tooltip when that text is not empty. The tip argument is used but never reassigned.
		/// </summary>
		static public bool PropertyToControl(Dictionary<string, Control> ctrls, string parentName, object obj, PropertyInfo pi, ref ToolTip tip)
		{
			try
			{
				if(false == pi.CanRead)return false;
				string name;
				// The description is read once per property, before its type is checked, and is
				// reused by every branch.
				string des = GetDecription(pi);
				if(pi.PropertyType == typeof(int)  )
				{
					
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if(ctrls.ContainsKey(name) && ctrls[name] is TextBox)
					{
						if( ((TextBox)ctrls[name]).Text !=  ((int)pi.GetValue(obj,null) ).ToString() )
						{
							((TextBox)ctrls[name]).Text = ((int)pi.GetValue(obj,null) ).ToString();
						}
						if(des != "")tip.SetToolTip((TextBox)ctrls[name], des);
						return true;
					}
					
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if( !ctrls.ContainsKey(name) || !(ctrls[name] is ComboBox ))return false;
					{
						if( ((ComboBox)ctrls[name]).Text !=  ((int)pi.GetValue(obj,null) ).ToString() )
						{
							((ComboBox)ctrls[name]).Text = ((int)pi.GetValue(obj,null) ).ToString();
						}
						if(des != "")tip.SetToolTip((ComboBox)ctrls[name], des);						
						return true;
					}
				}
				else if(pi.PropertyType == typeof(double)  )
				{
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if(ctrls.ContainsKey(name) && ctrls[name] is TextBox)
					{
						if( ((TextBox)ctrls[name]).Text !=  ((double)pi.GetValue(obj,null) ).ToString() )
						{
							((TextBox)ctrls[name]).Text = ((double)pi.GetValue(obj,null) ).ToString();
						}
						if(des != "")tip.SetToolTip((TextBox)ctrls[name], des);						
						return true;
					}
					
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if( !ctrls.ContainsKey(name) || !(ctrls[name] is ComboBox ))return false;
					{
						if( ((ComboBox)ctrls[name]).Text !=  ((double)pi.GetValue(obj,null) ).ToString() )
						{
							((ComboBox)ctrls[name]).Text = ((double)pi.GetValue(obj,null) ).ToString();
                        
						}
						if(des != "")tip.SetToolTip((ComboBox)ctrls[name], des);						
						return true;
					}
				}
				else if(pi.PropertyType == typeof(bool)  )
				{
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if( !ctrls.ContainsKey(name) || !(ctrls[name] is CheckBox ))return false;
					{
						if( ((CheckBox)ctrls[name]).Checked !=  ((bool)pi.GetValue(obj,null) ))
						{
							((CheckBox)ctrls[name]).Checked = ((bool)pi.GetValue(obj,null) );
						}
						if(des != "")tip.SetToolTip((CheckBox)ctrls[name], des);						
						return true;
					}
				}
				else if(pi.PropertyType == typeof(string)  )
				{
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if(ctrls.ContainsKey(name) && ctrls[name] is TextBox)
					{
						if( ((TextBox)ctrls[name]).Text !=  ((string)pi.GetValue(obj,null) )  )
						{
							((TextBox)ctrls[name]).Text = ((string)pi.GetValue(obj,null) ) ;
						}
						if(des != "")tip.SetToolTip((TextBox)ctrls[name], des);						
						return true;
					}
					
					name = String.Format("{0}.{1}",parentName, pi.Name);
					if( !ctrls.ContainsKey(name) || !(ctrls[name] is ComboBox ))return false;
					{
						if( ((ComboBox)ctrls[name]).Text !=  ((string)pi.GetValue(obj,null) ) )
						{
							((ComboBox)ctrls[name]).Text = ((string)pi.GetValue(obj,null) ) ;
						}						
						if(des != "")tip.SetToolTip((ComboBox)ctrls[name], des);						
						return true;
					}
				}
				return false;
			}
			catch(Exception ex)
			{
				Diagnoses.Logger.Log(ex);
				return false;
			}
		}
		//
		// from Control controls value to  properties value
		//
		static public bool ControlToProperty(Dictionary<string, Control> ctrls, string parentName, object obj, PropertyInfo pi)
		{
			// This method has no try/catch, unlike PropertyToControl, so an exception thrown by a
			// setter reaches the caller.
			if(false == pi.CanWrite)return false;
			string name;

			if(pi.PropertyType == typeof(int))
			{
				name = String.Format("{0}.{1}",parentName, pi.Name);
				int tv;
				// If the TextBox text does not parse, control falls through to the ComboBox test
				// on the same key. That test fails, so the method returns false and the property
				// keeps its value. For example, text "12a" is rejected this way.
				if(ctrls.ContainsKey(name) && ctrls[name] is TextBox)
				{
					if( int.TryParse(  ((TextBox)ctrls[name]).Text, out tv ))
					{
						pi.SetValue(obj, tv, null);
						return true;
					}
				}
				
				name = String.Format("{0}.{1}",parentName, pi.Name);
				if( !ctrls.ContainsKey(name) || !(ctrls[name] is ComboBox ))return false;
				if( int.TryParse(  ((ComboBox)ctrls[name]).Text, out tv ))
				{
					pi.SetValue(obj, tv, null);
					return true;
				}
				
			
			}
			else if(pi.PropertyType == typeof(double))
			{
				name = String.Format("{0}.{1}",parentName, pi.Name);
				double tv;
				if(ctrls.ContainsKey(name) && ctrls[name] is TextBox)
				{
					if( double.TryParse(  ((TextBox)ctrls[name]).Text, out tv ))
					{
						pi.SetValue(obj, tv, null);
						return true;
					}
				}
				
				name = String.Format("{0}.{1}",parentName, pi.Name);
				if( !ctrls.ContainsKey(name) || !(ctrls[name] is ComboBox ))return false;
				if( double.TryParse(  ((ComboBox)ctrls[name]).Text, out tv ))
				{
					pi.SetValue(obj, tv, null);
					return true;
				}
			}
			else if(pi.PropertyType == typeof(bool)  )
			{
				name = String.Format("{0}.{1}",parentName, pi.Name);
				if( !ctrls.ContainsKey(name) || !(ctrls[name] is CheckBox ))return false;
				{
					// The CheckBox state is copied directly, so a matching control always
					// succeeds.
					pi.SetValue(obj, ((CheckBox)ctrls[name]).Checked, null);
					return true;
				}
			}
			else if(pi.PropertyType == typeof(string)  )
			{
				name = String.Format("{0}.{1}",parentName, pi.Name);
				if(ctrls.ContainsKey(name) && ctrls[name] is TextBox)
				{
					// String properties take the control text as is, with no parsing, so an empty
					// box sets "".
					pi.SetValue(obj, ((TextBox)ctrls[name]).Text, null);
					return true;
				}
				
				name = String.Format("{0}.{1}",parentName, pi.Name);
				if( !ctrls.ContainsKey(name) || !(ctrls[name] is ComboBox ))return false;
				{
					pi.SetValue(obj, ((ComboBox)ctrls[name]).Text, null);
					return true;
				}
			}
			return false;

		}

		/// <summary>
		/// Properties are loaded in parallel, so setters on obj may run on several threads at once.
		/// The flag only moves from 1 to 0, so any failed property makes the result false whatever
		/// the order. The default empty extension produces keys such as ".Port".
		/// </summary>
		static public bool SettingsToProperties(IPropertyService settings, object obj, string extension="")
		{
			int res = 1;
			IList<PropertyInfo> pis = GetProperties(obj);

			System.Threading.Tasks.Parallel.ForEach(pis, pi =>
			{
			if(!SettingToProperty(settings, extension, obj, pi))
			{
				if(res == 1)Interlocked.Exchange(ref res, 0);
			}
			}
			);
			return res == 1;
		}

		/// <summary>
		/// Runs sequentially. Because PropertyToSetting fails only on a null store or an unreadable
		/// property, unsupported types do not affect the result.
		/// </summary>
		static public bool PropertiesToSettings( object obj, IPropertyService settings, string extension="")
		{
			int res = 1;
			IList<PropertyInfo> pis = GetProperties(obj);					
			foreach(PropertyInfo pi in pis)
				if(!PropertyToSetting(settings, extension, obj, pi))
				{
				if(res == 1)Interlocked.Exchange(ref res, 0);
				}

			return res == 1;
		}

		//
		//  由于使用GZIP会成位单向流,所以实际使用中, src必须没有使用过
		//
		static  public void CompressStream(Stream src, Stream dst)
		{
			// Reads src from its current position to its end in 4 KB chunks.
			byte[] buffer = new byte[4096];

			// leaveOpen is true, so dst stays usable afterwards. Disposing the GZipStream writes
			// the final gzip block, so dst holds complete data only after this block ends.
			using(GZipStream zip = new GZipStream(dst, CompressionMode.Compress, true))
			{
				int cnt;
				while((cnt = src.Read(buffer, 0, buffer.Length)) > 0)
				{
					zip.Write(buffer, 0, cnt);
				}
			}

		}

		//
		//  由于使用GZIP会成位单向流,所以实际使用中,dst必须没有使用过
		//
		static public void DecompressStream(Stream src, Stream dst)
		{
			byte[] buff = new byte[4096];

			// src must be positioned at the start of the gzip data, and it is left open after
			// decompression.
			using(GZipStream zip = new GZipStream(src, CompressionMode.Decompress, true))
			{
				int cnt;
				while((cnt = zip.Read(buff,0,buff.Length )) > 0)
				{
					dst.Write(buff, 0, cnt);
				}
			}

		}

		/// <summary>
		/// Passes an empty prefix, so a property Port is matched against a control named ".Port".
		/// Any property without a matching control makes the result false, even when the other
		/// properties were copied.
		/// </summary>
		static public bool ControlsToProperties(Control parentControl, object obj)
		{
			bool res = true;
			Dictionary<string, Control> ls;
			ls = GetAllChildConfigControls(parentControl);
			IList<PropertyInfo> pis = GetProperties(obj);
			foreach(PropertyInfo pi in pis)
			{
				if(!ControlToProperty(ls, String.Empty, obj, pi))res = false;
			}
			return res;

		}

		static public bool PropertiesToControls(object obj, Control parentControl, ref ToolTip tip)
		{
			bool res = true;
			Dictionary<string, Control> ls;
			ls = GetAllChildConfigControls(parentControl);
			IList<PropertyInfo> pis = GetProperties(obj);
			foreach(PropertyInfo pi in pis)
			{
				if(!PropertyToControl(ls, String.Empty, obj, pi, ref tip))res = false;
			}
			return res;
		}
	
		static public bool PropertiesToControls(object obj, Control parentControl)
		{
			bool res = true;
			Dictionary<string, Control> ls;
			ls = GetAllChildConfigControls(parentControl);
			IList<PropertyInfo> pis = GetProperties(obj);
			foreach(PropertyInfo pi in pis)
			{
				if(!PropertyToControl(ls, String.Empty, obj, pi))res = false;
			}
			return res;
		}

		/// <summary>
		/// With no ControlType, only TextBox, CheckBox, ComboBox and DataGridView controls are
		/// collected. With a ControlType, it is compared to the full runtime type name, such as
		/// "System.Windows.Forms.TextBox".
		/// </summary>
		static public Dictionary<string, Control> GetAllChildConfigControls(Control parent, String ControlType = null)
		{
			Dictionary<string, Control> res = new Dictionary<string, Control>();

			AppendAllChildControl(parent, res,ControlType );

			return res;
		}

		static private void AppendAllChildControl(Control parent, IDictionary<string, Control> ctrls, String ControlType = null)
		{
			// A null parent or a parent with no children ends the recursion.
			if(parent == null ||parent.Controls.Count == 0)return;

			foreach(Control ctrl in parent.Controls)
			{
				string name;

				if(ControlType == null)
				{
					// Matched controls are not searched further. Any other control is treated as a
					// container and walked recursively, which is how nested panels and group boxes
					// are reached.
					if( ctrl is TextBox || ctrl is CheckBox || ctrl is ComboBox || ctrl is DataGridView )
					{
						// When two controls share a Name, the first one found in depth-first order
						// is kept and later ones are ignored.
						if(!ctrls.ContainsKey(ctrl.Name))
							ctrls.Add(ctrl.Name, ctrl);
					}
					else
					{
						AppendAllChildControl(ctrl,ctrls);
					}
				}
				else
				{
					name = ctrl.GetType().ToString();
					if(name == ControlType)
					{
						if(!ctrls.ContainsKey(ctrl.Name))
						{
							ctrls.Add(ctrl.Name, ctrl);
						}
					}
					else
					{
						AppendAllChildControl(ctrl, ctrls, ControlType);
					}
				}
			}

		}

		static public List<PropertyInfo> GetProperties(object obj)
		{
			// Non-public instance properties come first, followed by the public instance and
			// static properties. The two sets do not overlap, so no property appears twice.
			List<PropertyInfo> pis = obj.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance ).ToList();
			pis.AddRange(obj.GetType().GetProperties());
			return pis;
		}
		static public List<PropertyInfo> GetProperties<T>(object obj)
		{
			Type tp = typeof(T);
			// Keeps only properties marked with attribute T, including one inherited from a base
			// declaration, and uses the same order as the untyped overload.
			List<PropertyInfo> pis = obj.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance ).Where(pi =>pi.IsDefined(tp, true)).ToList();

			pis.AddRange(obj.GetType().GetProperties().Where(pi=>pi.IsDefined(tp, true)) );
			return pis;
		}

		static public string GetDecription(PropertyInfo pi)
		{
			return GetDecription<DescriptionAttribute>(pi);
		}
		static public string GetDecription<T>(PropertyInfo pi)
		{
			try
			{
				// The result is cast to DescriptionAttribute. A different attribute type for T
				// therefore throws here, and the catch returns "". A property without the
				// attribute also gives "".
				DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(pi, typeof(T));
				string des="" ;
				if(attr != null)
				{
					des = attr.Description;
				}
				return des;
			}
			catch (System.Exception )
			{
				return "";
			}
		}

		/// <summary>
		/// For each readable, writable property of curSetting in one of the four types, this finds
		/// the readable property of desSetting with the same type and exact name. When their values
		/// differ, the curSetting value is copied into desSetting and one message line is added.
		/// The result lists every change and is empty when nothing differs.
		/// </summary>
		static public List<string> GetSettingChangeParameter( IPropertyService curSetting, IPropertyService desSetting)
		{
			List<string> ret = new List<string>();

			string desStr;
			foreach(PropertyInfo pic in GetProperties(curSetting))
			{
				if(!pic.CanRead || !pic.CanWrite)continue;
				desStr = GetDecription(pic);
				if(pic.PropertyType == typeof(string))
				{				
					// The properties of desSetting are gathered again for every property of
					// curSetting, so the cost grows with the product of the two property counts.
					foreach(PropertyInfo pid in GetProperties(desSetting))
					{
						if(!pid.CanRead )continue;
						if(pid.PropertyType != typeof(string))continue;
						if(String.CompareOrdinal(pid.Name, pic.Name) != 0)continue;
						string vic = (string)pic.GetValue(curSetting, null);
						string vid = (string)pid.GetValue(desSetting, null);
						if(vic == vid)continue;
						// The message asks for a restart. It puts desSetting's value before the
						// copy in the first value slot and curSetting's value in the second,
						// followed by the description.
						string str = String.Format("参数：{0}已变更，请重启软件。新值:{1}  老值:{2}  {3}", pic.Name, vid, vic, desStr );
						pid.SetValue(desSetting, vic, null);						
						ret.Add(str);
					}
				}
				else if(pic.PropertyType == typeof(bool))
				{
					foreach(PropertyInfo pid in GetProperties(desSetting))
					{
						if(!pid.CanRead )continue;
						if(pid.PropertyType != typeof(bool))continue;
						if(String.CompareOrdinal(pid.Name, pic.Name) != 0)continue;
						bool bc,bd;
						bc = (bool)pic.GetValue(curSetting, null);
						bd = (bool)pid.GetValue(desSetting, null);
						
						if(bc == bd)continue;
						
				
						string str = String.Format("参数：{0}已变更，请重启软件。 新值:{1} 老值:{2}  {3}", pic.Name, bd, bc, desStr);
						pid.SetValue(desSetting, bc, null);
						ret.Add(str);
					
					}
				
				}
				else if(pic.PropertyType == typeof(int))
				{
					foreach(PropertyInfo pid in GetProperties(desSetting))
					{
						if(!pid.CanRead )continue;
						if(pid.PropertyType != typeof(int))continue;
						if(String.CompareOrdinal(pid.Name, pic.Name) != 0)continue;
						// The int values are compared here and read again below only to fill in
						// the message.
						if( (int)pic.GetValue(curSetting, null) == (int)pid.GetValue(desSetting,null))continue;
						
						int ic, id;
						ic = (int)pic.GetValue(curSetting, null);
						id = (int)pid.GetValue(desSetting, null);

						string str = String.Format("参数：{0}已变更，请重启软件。 新值:{1} 老值:{2}  {3}", pic.Name, id, ic, desStr);
						pid.SetValue(desSetting, ic, null);
						ret.Add(str);
					
					}
				
				}
				else if(pic.PropertyType == typeof(double))
				{
					foreach(PropertyInfo pid in GetProperties(desSetting))
					{
						if(!pid.CanRead )continue;
						if(pid.PropertyType != typeof(double))continue;
						if(String.CompareOrdinal(pid.Name, pic.Name) != 0)continue;
						double dc, dd;
						dc = (double)pic.GetValue(curSetting, null);
						dd = (double)pid.GetValue(desSetting, null);
						// Differences up to 0.00001 are ignored, so 1.000004 against 1.0 produces
						// no message and no copy, while 1.00002 does.
						if(!(Math.Abs(dc - dd) > 0.00001))continue;


						string str = String.Format("参数：{0}已变更，请重启软件。 新值:{1} 老值:{2}  {3}", pic.Name, dd, dc, desStr);
						pid.SetValue(desSetting, dc, null);
						ret.Add(str);
					
					}
				}
			
			}
			return ret;
		}


	}
}
