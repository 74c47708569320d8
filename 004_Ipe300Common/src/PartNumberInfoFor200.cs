/*
 * Extends PartNumberInfo with five more strings: MfrNoForRegistry, TypeNoForRegistry, AlgoNo,
 * VppNo and TopName.
 */
namespace Ipe300Common
{
	public class PartNumberInfoFor200 : PartNumberInfo
	{
		private string _mfrNoForRegistry;
		public string MfrNoForRegistry
		{
			get { return _mfrNoForRegistry; }
			set { _mfrNoForRegistry = value; }
		}

		private string _typeNoForRegistry;
		public string TypeNoForRegistry
		{
			get { return _typeNoForRegistry; }
			set { _typeNoForRegistry = value; }
		}

		private string _algoNo;
		public string AlgoNo
		{
			get { return _algoNo; }
			set { _algoNo = value; }
		}

		private string _vppNo;
		public string VppNo
		{
			get { return _vppNo; }
			set { _vppNo = value; }
		}

		private string _topName;
		public string TopName
		{
			get { return _topName; }
			set { _topName = value; }
		}

		/// <summary>
		/// The first six arguments go to the base constructor in order; the last five fill this
		/// class's own fields.
		/// </summary>
		public PartNumberInfoFor200(string manufacturer, string partNumber, string package, string head, string headId, string headDescription, string mfrNoForRegistry, string typeNoForRegistry, string algoNo, string vppNo, string topName)
			: base(manufacturer, partNumber, package, head, headId, headDescription)
		{
			_mfrNoForRegistry = mfrNoForRegistry;
			_typeNoForRegistry = typeNoForRegistry;
			_algoNo = algoNo;
			_vppNo = vppNo;
			_topName = topName;
		}

		/// <summary>
		/// Leaves the five added strings null and runs the base parameterless constructor, so the
		/// properties have to be set afterwards.
		/// </summary>
		public PartNumberInfoFor200()
		{
		}

	}
}
