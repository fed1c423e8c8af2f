// Stand-in for the host framework's data access: a product's data set, search conditions and pages.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Hosting;

namespace Welririx.Core.Data
{
	public enum ComparisonOperator { IsEqual, Equal, NotEqual, Contains, StartsWith }

	/// <summary>
	/// A product's data: the schema that its module embeds as "{product}.xsd", filled from the data
	/// file that the site's setting named after the product points to.
	/// </summary>
	public static class ProductData
	{
		static readonly ConcurrentDictionary<string, DataSet> sets = new ConcurrentDictionary<string, DataSet>();

		public static DataSet Get(string product)
		{
			return sets.GetOrAdd(product, p =>
			{
				DataSet data = new DataSet();
				data.ReadXmlSchema(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
					.Select(a => a.GetManifestResourceStream(p + ".xsd")).First(s => s != null));
				data.ReadXml(HostingEnvironment.MapPath(ConfigurationManager.AppSettings[p]), XmlReadMode.IgnoreSchema);
				return data;
			});
		}

		/// <summary>
		/// The value of a bind "Object.Relation….Column", walked from a row of Object along the
		/// named relations; DBNull where a relation has no row.
		/// </summary>
		public static object Resolve(DataRow row, string bind)
		{
			string[] path = bind.Split('.');
			for (int i = 1; i < path.Length - 1 && row != null; i++)
				row = row.GetParentRow(path[i]);
			return row == null ? DBNull.Value : row[path[path.Length - 1]];
		}
	}

	/// <summary>A condition on the value that a bind reaches from the row searched.</summary>
	public class IDOperativeByCommonID
	{
		public readonly string Product, Bind;
		public readonly ComparisonOperator Operator;
		public readonly object Value;

		public IDOperativeByCommonID(string product, string bind, ComparisonOperator op, object value)
		{
			Product = product;
			Bind = bind;
			Operator = op;
			Value = value;
		}

		public bool Matches(DataRow row)
		{
			object cell = ProductData.Resolve(row, Bind);
			string text = Convert.ToString(cell), wanted = Convert.ToString(Value);
			switch (Operator)
			{
				case ComparisonOperator.Contains:
					return text.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0;
				case ComparisonOperator.StartsWith:
					return text.StartsWith(wanted, StringComparison.OrdinalIgnoreCase);
				case ComparisonOperator.NotEqual:
					return !IsEqual(cell);
				default:
					return IsEqual(cell);
			}
		}

		bool IsEqual(object cell)
		{
			return cell != DBNull.Value && cell.Equals(Convert.ChangeType(Value, cell.GetType()));
		}
	}

	/// <summary>
	/// The conditions of a search, each tested on a row; the factory makes a component of a given type.
	/// </summary>
	public class DBOperativeCollection : List<Func<DataRow, Func<Type, object>, bool>>
	{
		/// <summary>The product whose data the search runs over.</summary>
		public string Product;

		public void Add(IDOperativeByCommonID operative)
		{
			Product = operative.Product;
			Add((row, factory) => operative.Matches(row));
		}

		/// <summary>
		/// A condition on the component T (IStockLocation: the row's StockLocation), filled from the
		/// row's columns. Values that the expression captures are taken now, as a query built here would.
		/// </summary>
		public void Add<T>(Expression<Func<T, bool>> expression)
		{
			Func<T, bool> test = ((Expression<Func<T, bool>>)new Capture().Visit(expression)).Compile();
			string table = typeof(T).Name.Substring(1);
			Add((row, factory) =>
			{
				T component = (T)factory(typeof(T));
				DataRow source = row.Table.TableName == table ? row : row.GetParentRow(table);
				foreach (var property in typeof(T).GetProperties().Where(p => p.CanWrite && source.Table.Columns.Contains(p.Name)))
					property.SetValue(component, source.IsNull(property.Name) ? null : source[property.Name]);
				return test(component);
			});
		}

		class Capture : ExpressionVisitor
		{
			protected override Expression VisitMember(MemberExpression node)
			{
				node = node.Update(Visit(node.Expression));
				return node.Expression is ConstantExpression
					? Expression.Constant(Expression.Lambda(node).Compile().DynamicInvoke(), node.Type)
					: (Expression)node;
			}
		}
	}
}

namespace Welririx.Core.Data.Paging
{
	/// <summary>One page of a search's rows, a column for each grid column.</summary>
	public class DataTablePager : DataTable
	{
	}
}
