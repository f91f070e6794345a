namespace Assets.Scripts.Controller.ServerConnectors.Secure
{
    /// <summary>
    /// Server API request bodies: a command with no data, a command with data, and the data forms sent with them.
    /// </summary>
    public class EmptyDataRequest<T>
    {
        public T Command { get; }
        public EmptyDataRequest(T command) { Command = command; }
    }

    public class DataRequest<T, U> : EmptyDataRequest<T>
    {
        public U Data { get; }
        public DataRequest(T command, U data) : base(command) { Data = data; }
    }

    public class Query<T, U> : DataRequest<T, U>
    {
        public Query(T command, U param) : base(command, param) { }
    }

    public class ApiKeyData<T>
    {
        public T Key { get; }
        public ApiKeyData(T apiKey) { Key = apiKey; }
    }

    public class ValueParam<T, U> : ApiKeyData<T>
    {
        public U Value { get; }
        public ValueParam(T key, U value) : base(key) { Value = value; }
    }
}
