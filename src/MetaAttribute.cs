 using System; using Entitas.CodeGeneration.Attributes; public sealed class MetaAttribute : ContextAttribute { public MetaAttribute() : base("Meta"){}}
