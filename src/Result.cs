/*
 * Carries one server response: the returned objects and notifies arrays, the system time, a result
 * string, and an exception key, stack and arguments. Each private field is written and read
 * through its own paired set and get methods, with no checks or conversion between them.
 */
using System;

//自定义类库
/// <summary>
/// 返回信息 
/// </summary> 
public class Result : DataObject
{
    //系统时间
    private double systemTime;
    //tokenError,result result
    private string result;
    /// <summary>
    /// The exception fields stay null until their setters run, and the getters hand back whatever
    /// was stored.
    /// </summary>
    private string exceptionKey;
    private string exceptionStack;
    private string exceptionArgs;

    public Result()
        : base()
    {
    }
    /// <summary>
    /// 查询到的对象
    /// </summary>
    public Object[] objects
    {
        get;
        set;
    }

    public string[] notifies
    {
        get;
        set;
    }

    /// <summary>
    /// systemTime reads as 0 until this setter is called.
    /// </summary>
    public void setSystemTime(double systemTime)
    {
        this.systemTime = systemTime;
    }

    public double getSystemTime()
    {
        return systemTime;
    }

    public void setResult(string result)
    {
        this.result = result;
    }

    public string getResult()
    {
        return result;
    }
    /// <summary>
    /// 异常Key值
    /// </summary>
    /// <param name="exceptionKey"></param>
    public void setExceptionKey(string exceptionKey)
    {
        this.exceptionKey = exceptionKey;
    }

    public string getExceptionKey()
    {
        return exceptionKey;
    }
    /// <summary>
    /// 异常栈
    /// </summary>
    /// <param name="exceptionStack"></param>
    public void setExceptionStack(string exceptionStack)
    {
        this.exceptionStack = exceptionStack;
    }

    public string getExceptionStack()
    {
        return exceptionStack;
    }
    /// <summary>
    /// 异常参量
    /// </summary>
    /// <param name="exceptionArgs"></param>
    public void setExceptionArgs(string exceptionArgs)
    {
        this.exceptionArgs = exceptionArgs;
    }

    public string getExceptionArgs()
    {
        return exceptionArgs;
    }
}
