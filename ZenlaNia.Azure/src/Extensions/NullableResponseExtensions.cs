using Azure;

namespace ZenlaNia.Azure.Extensions
{
    /// <summary>
    /// Reads a NullableResponse without checking HasValue first. An absent value yields default(T),
    /// which is null for reference types.
    /// </summary>
    public static class NullableResponseExtensions
    {
        /// <summary>
        /// Retrieves the actual object from this <see cref="Response{T}"/> object.
        /// </summary>
        /// <typeparam name="T">The type of object that <see cref="Response{T}"/> returned when performing Azure BlobClient operations.</typeparam>
        /// <param name="response">The <see cref="Response{T}"/> object this method extends.</param>
        /// <returns>An object of type <typeparamref name="T"/>.</returns>
        /// <remarks>Many Azure BlobClient methods wrap the underlying response in a <see cref="NullableResponse{T}"/> object. The <see cref="NullableResponse{T}.Value"/> property is only populated if the method returns 200 OK.</remarks>
        public static T GetValueOrDefault<T>(this NullableResponse<T> response) 
            => response.HasValue ? response.Value : default;
    }
}
