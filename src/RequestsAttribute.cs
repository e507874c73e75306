 using System; using Entitas.CodeGeneration.Attributes; public sealed class RequestsAttribute : ContextAttribute { public RequestsAttribute() : base("Requests"){}}
