using Boo.Lang;

/// <summary>
/// Hands a method to an ICallable field (the callback type every cbFunc uses). The senders pass
/// more arguments than some handlers take, and floats where handlers take ints, so each argument is
/// converted to the parameter's type and surplus arguments are dropped.
/// </summary>
public class Callable : ICallable
{
	private System.Delegate target;

	public Callable(System.Delegate target){
		this.target = target;
	}

	public static ICallable From(System.Delegate target){
		return new Callable(target);
	}

	public object Call(object[] args){
		System.Reflection.ParameterInfo[] param = target.GetType().GetMethod("Invoke").GetParameters();
		object[] values = new object[param.Length];
		for (int i = 0; i < param.Length; i++) {
			object arg = (args != null && i < args.Length) ? args[i] : null;
			System.Type type = param[i].ParameterType;
			if (arg != null && !type.IsInstanceOfType(arg) && arg is System.IConvertible) {
				arg = System.Convert.ChangeType(arg, type);
			} else if (arg == null && type.IsValueType) {
				arg = System.Activator.CreateInstance(type);
			}
			values[i] = arg;
		}
		return target.DynamicInvoke(values);
	}
}
